// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when the pointer left the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
