// Part of a plain stand-in for Unity (UnityEngine.AndroidJavaClass): a Java class of the game's SDK,
// whose static calls are only logged (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
