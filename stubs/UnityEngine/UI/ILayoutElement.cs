// Part of a plain stand-in for Unity (UnityEngine.UI): the mark of an element that takes part in layout.
namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
    }
}
