// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when a scroll wheel turned over the object.
namespace UnityEngine.EventSystems
{
    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData eventData);
    }
}
