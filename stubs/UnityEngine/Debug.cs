// Part of a plain stand-in for the Unity engine (UnityEngine.Debug), so the game's scripts run under .NET.
namespace UnityEngine
{
    /// <summary>Writes through EngineHost.LogHandler; errors are prefixed "ERROR: ".</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.LogHandler?.Invoke(Text(message));
        }

        public static void LogError(object message)
        {
            EngineHost.LogHandler?.Invoke("ERROR: " + Text(message));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
