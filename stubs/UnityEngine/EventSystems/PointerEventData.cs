// Part of a plain stand-in for Unity (UnityEngine.EventSystems): what a pointer (a finger or the mouse) event
// carries. The host fills it in the way a player's finger would.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// The object under the pointer.
        /// </summary>
        public GameObject pointerEnter { get; set; }

        /// <summary>
        /// The camera that sees the object under the pointer.
        /// </summary>
        public Camera enterEventCamera { get; set; }

        /// <summary>
        /// Screen position of the pointer.
        /// </summary>
        public Vector2 position { get; set; }

        /// <summary>
        /// Screen movement of the pointer since the last event.
        /// </summary>
        public Vector2 delta { get; set; }

        /// <summary>
        /// Whether the pointer must travel the drag threshold before a drag begins.
        /// </summary>
        public bool useDragThreshold { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}
