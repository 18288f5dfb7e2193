// Part of a plain stand-in for Unity (UnityEngine.UI): the mark of a component that lays out its children.
namespace UnityEngine.UI
{
    public interface ILayoutGroup : ILayoutController
    {
    }
}
