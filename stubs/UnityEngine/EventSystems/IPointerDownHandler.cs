// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when the pointer was pressed on the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
