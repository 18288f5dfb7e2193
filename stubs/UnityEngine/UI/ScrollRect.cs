// Part of a plain stand-in for Unity (UnityEngine.UI): a scroll view; it keeps its horizontal scroll position.
// A finger's drag moves the position by its travel over the content's scrollable width (the content's
// width less the view's), as Unity's content follows the finger; the content does not glide on after
// the finger lifts.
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

        /// <summary>
        /// The scrolled content, as the scene sets it.
        /// </summary>
        public RectTransform content { get; set; }

        /// <summary>
        /// The view the content shows through; none means the scroll view's own rectangle.
        /// </summary>
        public RectTransform viewport { get; set; }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            // Unity stops the content's glide here; the stand-in lets the content glide nowhere.
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Unity notes the content's place under the finger; the drag's travel is read in OnDrag.
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            // Unity lets the content glide on from here; the stand-in lets it glide nowhere.
        }

        /// <summary>
        /// The content follows the finger: a travel to the left shows more of its right side.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            RectTransform view = viewport != null ? viewport : transform as RectTransform;
            if (content == null || view == null)
            {
                return;
            }
            float scrollable = content.sizeDelta.x - view.sizeDelta.x;
            if (scrollable > 0)
            {
                horizontalNormalizedPosition = Mathf.Clamp(horizontalNormalizedPosition - eventData.delta.x / scrollable, 0f, 1f);
            }
        }

        public virtual void OnScroll(PointerEventData eventData)
        {
            // The game's scroll views are moved by fingers only.
        }
    }
}
