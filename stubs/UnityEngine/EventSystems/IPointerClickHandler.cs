// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when the pointer was pressed and released on the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
