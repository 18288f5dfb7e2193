// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when the pointer moved during a drag of the object.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
