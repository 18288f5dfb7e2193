// Part of a plain stand-in for Unity (UnityEngine.UI): a scroll bar; it keeps its value between 0 and 1 and its
// handle at that place along the bar. A finger's drag moves the value by its travel over the bar's length.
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
            set
            {
                m_Value = Mathf.Clamp(value, 0f, 1f);
                UpdateHandle();
            }
        }

        /// <summary>
        /// The handle the finger drags, as the scene sets it.
        /// </summary>
        public RectTransform handleRect { get; set; }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Unity notes where on the handle the finger took hold; the drag's travel is read in OnDrag.
        }

        /// <summary>
        /// The value follows the finger along the bar.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            float length = Length();
            if (length > 0)
            {
                value += eventData.delta.x / length;
            }
        }

        /// <summary>
        /// A scroll bar follows the finger from the first movement, with no drag threshold.
        /// </summary>
        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
        }

        // The bar's length: its own rectangle's width.
        private float Length()
        {
            RectTransform bar = transform as RectTransform;
            return bar != null ? bar.sizeDelta.x : 0f;
        }

        // Puts the handle's centre at the value's place along the bar, whose middle is at 0.
        private void UpdateHandle()
        {
            if (handleRect != null && Length() > 0)
            {
                Vector3 p = handleRect.localPosition;
                handleRect.localPosition = new Vector3((m_Value - 0.5f) * Length(), p.y, p.z);
            }
        }
    }
}
