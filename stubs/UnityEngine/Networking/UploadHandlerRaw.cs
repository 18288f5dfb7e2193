// Part of a plain stand-in for Unity (UnityEngine.Networking): an upload handler that sends the bytes it was given.
namespace UnityEngine.Networking
{
    public sealed class UploadHandlerRaw : UploadHandler
    {
        /// <summary>
        /// Keeps a copy of the bytes, so later changes to the array do not change what is sent.
        /// </summary>
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data == null ? new byte[0] : (byte[])data.Clone();
        }
    }
}
