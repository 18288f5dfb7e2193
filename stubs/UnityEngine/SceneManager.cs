// Part of a plain stand-in for the Unity engine (UnityEngine.SceneManagement.SceneManager), so the game's scripts run under .NET.

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene the host registered under that name: progress climbs over a few frames and
        /// stops at 0.9 until allowSceneActivation is true; then, at the end of that frame, the old
        /// scene's objects go and the new scene is built.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return PlayerLoop.LoadSceneAsync(sceneName);
        }
    }
}
