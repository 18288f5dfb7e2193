// Part of a plain stand-in for Unity (UnityEngine.Networking): what receives a web request's reply body.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public abstract class DownloadHandler : IDisposable
    {
        /// <summary>
        /// Takes the reply body when the request finishes.
        /// </summary>
        internal abstract void ReceiveData(byte[] data);

        /// <summary>
        /// The bytes kept from the reply, or null when this handler keeps none.
        /// </summary>
        protected abstract byte[] GetData();

        /// <summary>
        /// The kept reply body.
        /// </summary>
        internal byte[] data
        {
            get { return GetData(); }
        }

        /// <summary>
        /// The reply body read as UTF-8; empty while there is none.
        /// </summary>
        public string text
        {
            get
            {
                byte[] bytes = GetData();
                if (bytes != null && bytes.Length > 0)
                {
                    return Encoding.UTF8.GetString(bytes);
                }
                return "";
            }
        }

        public abstract void Dispose();
    }
}
