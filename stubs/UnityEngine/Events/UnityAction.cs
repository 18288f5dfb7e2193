// Part of a plain stand-in for Unity (UnityEngine.Events): the zero-argument callback a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
