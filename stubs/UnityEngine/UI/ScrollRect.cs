// Part of a plain stand-in for Unity (UnityEngine.UI): a scroll view; it keeps its horizontal scroll position.
// Unity moves the content with the finger and works the position out of the content's and the view's
// rectangles; the stand-in lays out no rectangles, so a drag or a scroll leaves the position where the
// game set it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ICanvasElement, ILayoutElement, ILayoutGroup
    {
        private float m_HorizontalNormalizedPosition;

        /// <summary>
        /// The horizontal scroll position: 0 shows the content's left edge, 1 its right edge.
        /// </summary>
        public float horizontalNormalizedPosition
        {
            get { return m_HorizontalNormalizedPosition; }
            set { m_HorizontalNormalizedPosition = value; }
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            // Unity stops the content's glide here; the stand-in lets the content glide nowhere.
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Unity notes the content's place under the finger, a rectangle not laid out here.
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            // Unity lets the content glide on from here; the stand-in lets it glide nowhere.
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            // The content follows the finger only through the rectangles, which are not laid out here.
        }

        public virtual void OnScroll(PointerEventData eventData)
        {
            // The wheel moves the content only through the rectangles, which are not laid out here.
        }
    }
}
