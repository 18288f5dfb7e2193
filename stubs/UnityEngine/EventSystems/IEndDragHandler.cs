// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when a drag of the object ended.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
