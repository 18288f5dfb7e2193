// Part of a plain stand-in for Unity (UnityEngine.EventSystems): event data tied to the EventSystem that sends it.
namespace UnityEngine.EventSystems
{
    public class BaseEventData : AbstractEventData
    {
        protected readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }
    }
}
