/*
 * Extends the base channel settings with byte-level reading, writing, seeking and flushing.
 */
namespace galnovex
{
    interface IDataChannel : IChannelBase
    {
        int Read(byte[] buffer, int start, int count);
        void Write(byte[] data, int index, int count);
        /// <summary>
        /// Parameter order is origin first, then offset, which is the reverse of Stream.Seek.
        /// </summary>
        long Seek(ChannelSeekOrigin origin, long offset);
        void Flush();
    }
}
