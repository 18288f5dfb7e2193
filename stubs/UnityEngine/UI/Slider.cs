// Part of a plain stand-in for Unity (UnityEngine.UI): a slider; it keeps its value between 0 and 1.
// Unity moves the value to where the finger lies on the slider's rectangle; the stand-in lays out no
// rectangles, so a drag leaves the value where the game set it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        [SerializeField]
        private float m_Value;

        /// <summary>
        /// The value, kept between the slider's minimum 0 and maximum 1.
        /// </summary>
        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, 0f, 1f); }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            // The value follows the finger only through the rectangle, which is not laid out here.
        }

        /// <summary>
        /// A slider follows the finger from the first movement, with no drag threshold.
        /// </summary>
        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
        }
    }
}
