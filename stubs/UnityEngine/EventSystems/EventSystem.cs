// Part of a plain stand-in for Unity (UnityEngine.EventSystems): the scene's event system, which keeps the selected object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        /// <summary>
        /// The first enabled event system, or null when none is enabled.
        /// </summary>
        public static EventSystem current
        {
            get { return m_EventSystems.Count > 0 ? m_EventSystems[0] : null; }
        }

        /// <summary>
        /// The object that has the focus, such as the InputField a player tapped.
        /// </summary>
        public GameObject currentSelectedGameObject { get; set; }

        protected void OnEnable()
        {
            m_EventSystems.Add(this);
        }

        protected void OnDisable()
        {
            m_EventSystems.Remove(this);
        }
    }
}
