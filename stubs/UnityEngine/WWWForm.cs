// Part of a plain stand-in for Unity (UnityEngine.WWWForm): a form to post with WWW. No field is ever
// added to one here, so a posted form sends an empty url-encoded body.
namespace UnityEngine
{
    public class WWWForm
    {
    }
}
