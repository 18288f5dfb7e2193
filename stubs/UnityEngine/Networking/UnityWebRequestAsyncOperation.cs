// Part of a plain stand-in for Unity (UnityEngine.Networking): the operation a coroutine yields to wait for a web request.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }
}
