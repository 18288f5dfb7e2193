// Part of a plain stand-in for Unity (UnityEngine.WWW): a download, sent for real over HTTP through
// UnityWebRequest as Unity's own WWW is; a coroutine that yields it waits until it is done.
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest m_Request;
        private readonly UnityWebRequestAsyncOperation m_Operation;

        /// <summary>
        /// Gets the url.
        /// </summary>
        public WWW(string url) : this(url, null, null)
        {
        }

        /// <summary>
        /// Posts the form to the url.
        /// </summary>
        public WWW(string url, WWWForm form) : this(url, new byte[0], null)
        {
        }

        /// <summary>
        /// Posts the bytes to the url.
        /// </summary>
        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        /// <summary>
        /// Posts the bytes to the url with the given headers; with no bytes it gets the url.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            if (postData == null)
            {
                m_Request = new UnityWebRequest(url, "GET", new DownloadHandlerBuffer(), null);
            }
            else
            {
                m_Request = new UnityWebRequest(url, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(postData));
                m_Request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    m_Request.SetRequestHeader(header.Key, header.Value);
                }
            }
            m_Operation = m_Request.SendWebRequest();
        }

        public override bool keepWaiting
        {
            get { return !m_Operation.isDone; }
        }

        /// <summary>
        /// A new texture of the downloaded image's size (read from a PNG or JPEG header); 1x1 when the
        /// bytes are no image it can size. The pixels are not decoded.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                byte[] data = m_Request.downloadHandler.data;
                int width;
                int height;
                if (ReadPngSize(data, out width, out height) || ReadJpegSize(data, out width, out height))
                {
                    return new Texture2D(width, height);
                }
                return new Texture2D(1, 1);
            }
        }

        // A PNG starts with its 8-byte signature, then the IHDR chunk whose first fields are the
        // width and the height, big-endian.
        private static bool ReadPngSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return width > 0 && height > 0;
        }

        // A JPEG is a chain of segments after its FFD8 start; a start-of-frame segment (FFC0 to FFCF,
        // but not C4, C8 or CC) holds the height and then the width, big-endian.
        private static bool ReadJpegSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }
            int pos = 2;
            while (pos + 9 < data.Length)
            {
                if (data[pos] != 0xFF)
                {
                    return false;
                }
                byte marker = data[pos + 1];
                int length = (data[pos + 2] << 8) | data[pos + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = (data[pos + 5] << 8) | data[pos + 6];
                    width = (data[pos + 7] << 8) | data[pos + 8];
                    return width > 0 && height > 0;
                }
                pos += 2 + length;
            }
            return false;
        }

        /// <summary>
        /// Stops a download still under way and lets go of what it fetched.
        /// </summary>
        public void Dispose()
        {
            m_Request.Dispose();
        }
    }
}
