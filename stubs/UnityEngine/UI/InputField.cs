// Part of a plain stand-in for Unity (UnityEngine.UI): a text box; its text is shown by textComponent.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField]
        private Text m_TextComponent;

        [SerializeField]
        private string m_Text = string.Empty;

        /// <summary>
        /// The typed string; setting it also shows it in textComponent, as Unity's label update does.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                UpdateLabel();
            }
        }

        /// <summary>
        /// The Text that shows the typed string.
        /// </summary>
        public Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
        }
    }
}
