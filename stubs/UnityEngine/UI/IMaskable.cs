// Part of a plain stand-in for Unity (UnityEngine.UI): the mark of an element a mask can hide.
namespace UnityEngine.UI
{
    public interface IMaskable
    {
    }
}
