// Part of a plain stand-in for Unity (UnityEngine.UI): a label; it keeps the string it shows.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField]
        private string m_Text = string.Empty;

        /// <summary>
        /// The shown string; null is kept as an empty string, as in Unity.
        /// </summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
