// Part of a plain stand-in for Unity (UnityEngine.UI): the base of everything the UI draws; it keeps its tint.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
