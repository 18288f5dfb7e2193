// Part of a plain stand-in for Unity (UnityEngine.UI): the mark of a component that lays out elements.
namespace UnityEngine.UI
{
    public interface ILayoutController
    {
    }
}
