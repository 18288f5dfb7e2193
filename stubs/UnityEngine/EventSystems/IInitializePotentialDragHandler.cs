// Part of a plain stand-in for Unity (UnityEngine.EventSystems): called when the pointer went down on the object, before a drag may begin.
namespace UnityEngine.EventSystems
{
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }
}
