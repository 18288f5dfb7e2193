// Part of a plain stand-in for Unity (UnityEngine.EventSystems): the mark every pointer-event handler interface carries.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
