// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when a drag of the object began.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
