// Part of a plain stand-in for Unity (UnityEngine.UI): the mark of an element a mask can clip.
namespace UnityEngine.UI
{
    public interface IClippable
    {
    }
}
