/*
 * Wraps a stream so that every write path throws IOException with ReadOnlyMessage and CanWrite
 * reports false, while reading and the other members come from nnzrm. The base receives the
 * negation of leaveOpen. Each synchronous override calls wjjkj before doing its own work.
 */
namespace galnovex
{
    using System.IO;

    internal class ReadOnlyStream : nnzrm, System.IDisposable
    {
        public const string ReadOnlyMessage = "The stream is read-only.";
        
        public ReadOnlyStream(Stream stream, bool leaveOpen) : base(stream, !leaveOpen)
        {
        }
        
        public override bool CanWrite
        {
            get
            {
                this.wjjkj();

                return false;
            }
        }
        
        /// <summary>
        /// Flushing is allowed and does nothing beyond wjjkj, so callers that flush after reading
        /// do not fail.
        /// </summary>
        public override void Flush()
        {
            this.wjjkj();
        }

        public override void SetLength(long value)
        {
            this.wjjkj();
            ReadOnlyStream.ThrowReadOnly();
        }
        
        public override void Write(byte[] buffer, int offset, int count)
        {
            this.wjjkj();
            ReadOnlyStream.ThrowReadOnly();
        }

        public override void WriteByte(byte value)
        {
            this.wjjkj();
            ReadOnlyStream.ThrowReadOnly();
        }

        private static void ThrowReadOnly()
        {
            throw new IOException(ReadOnlyStream.ReadOnlyMessage);
        }

        /// <summary>
        /// The asynchronous write pair throws without calling wjjkj first; the return after the
        /// throw is never reached.
        /// </summary>
        public override System.IAsyncResult BeginWrite(
            byte[] buffer, int offset, int count,
            System.AsyncCallback callback, object state)
        {
            ReadOnlyStream.ThrowReadOnly();
            return null;
        }

        public override void EndWrite(System.IAsyncResult asyncResult)
        {
            ReadOnlyStream.ThrowReadOnly();
        }
    }
}
