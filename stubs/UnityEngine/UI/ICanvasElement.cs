// Part of a plain stand-in for Unity (UnityEngine.UI): the mark of an element the canvas rebuilds.
namespace UnityEngine.UI
{
    public interface ICanvasElement
    {
    }
}
