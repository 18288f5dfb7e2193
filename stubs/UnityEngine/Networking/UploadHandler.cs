// Part of a plain stand-in for Unity (UnityEngine.Networking): what holds a web request's body to send.
using System;

namespace UnityEngine.Networking
{
    public abstract class UploadHandler : IDisposable
    {
        /// <summary>
        /// The body to send, or null once disposed.
        /// </summary>
        internal byte[] data;

        /// <summary>
        /// Lets go of the body.
        /// </summary>
        public void Dispose()
        {
            data = null;
        }
    }
}
