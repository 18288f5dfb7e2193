// Part of a plain stand-in for Unity (UnityEngine.UI): a switch; a click flips isOn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField]
        private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set { m_IsOn = value; }
        }

        /// <summary>
        /// A click on an active, enabled toggle flips it.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive())
            {
                return;
            }
            isOn = !isOn;
        }
    }
}
