// Part of a plain stand-in for Unity (UnityEngine.Networking): a download handler that keeps the whole reply body in memory.
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        private byte[] m_Data;

        internal override void ReceiveData(byte[] data)
        {
            m_Data = data;
        }

        protected override byte[] GetData()
        {
            return m_Data;
        }

        /// <summary>
        /// Lets go of the kept body.
        /// </summary>
        public override void Dispose()
        {
            m_Data = null;
        }
    }
}
