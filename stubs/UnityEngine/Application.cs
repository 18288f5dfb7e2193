// Part of a plain stand-in for the Unity engine (UnityEngine.Application and SystemInfo), so the game's scripts run under .NET.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Kept only; the host's frames do not wait for it.</summary>
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class SystemInfo
    {
        private static string _deviceId;

        /// <summary>A stable id, kept in the file device_id in EngineHost.PrefsFolder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_deviceId == null)
                {
                    Directory.CreateDirectory(EngineHost.PrefsFolder);
                    string file = Path.Combine(EngineHost.PrefsFolder, "device_id");
                    string id = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
                    if (id.Length < 8)
                    {
                        id = Guid.NewGuid().ToString("N");
                        File.WriteAllText(file, id);
                    }
                    _deviceId = id;
                }
                return _deviceId;
            }
        }

        internal static void Forget()
        {
            _deviceId = null;
        }
    }
}
