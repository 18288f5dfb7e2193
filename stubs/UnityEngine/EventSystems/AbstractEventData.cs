// Part of a plain stand-in for Unity (UnityEngine.EventSystems): the root of the data an event carries.
namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
    }
}
