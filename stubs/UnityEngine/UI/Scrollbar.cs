// Part of a plain stand-in for Unity (UnityEngine.UI): a scroll bar; it keeps its value between 0 and 1.
// Unity moves the value to where the finger drags the handle on the bar's rectangle; the stand-in lays
// out no rectangles, so a drag leaves the value where the game set it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        [SerializeField]
        private float m_Value;

        /// <summary>
        /// The handle's position along the bar, from 0 to 1.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, 0f, 1f); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Unity notes where on the handle the finger took hold, a rectangle not laid out here.
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            // The value follows the finger only through the rectangle, which is not laid out here.
        }

        /// <summary>
        /// A scroll bar follows the finger from the first movement, with no drag threshold.
        /// </summary>
        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
        }
    }
}
