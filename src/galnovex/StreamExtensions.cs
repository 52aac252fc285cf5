/*
 * Extension helpers over Stream. WriteAll writes a whole array, and ReadFully passes the request
 * to gbfoh.rzlrj with a counter that starts at zero. ToChunkSource exposes a readable stream as a
 * ubncv<byte>, whose gfybm hands the stream's content to a callback chunk by chunk until the end
 * of the stream.
 */
namespace galnovex
{
    using System;
    using System.IO;

    internal static class StreamExtensions
    {
        public const string NotReadableMessage = "Stream is not readable.";

        public static void WriteAll(this Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }

        public static void ReadFully(this Stream stream, byte[] buffer, int offset, int count)
        {
            long n = 0L;
            gbfoh.rzlrj(stream, buffer, offset, count, ref n);
        }

        public static ubncv<byte> ToChunkSource(this Stream stream, int chunkSize)
        {
            if (stream == null)
                throw new NullReferenceException("stream");

            if (!stream.CanRead)
                throw new NotSupportedException(StreamExtensions.NotReadableMessage);
                
            // A stream that already implements ubncv<byte> is returned as it is, so chunkSize has
            // no effect on it.
            return stream as ubncv<byte> ?? new StreamExtensions.StreamChunkSource(stream, chunkSize);
        }

        private class StreamChunkSource : ubncv<byte>
        {
            private readonly Stream stream;
            private readonly int chunkSize;

            public StreamChunkSource(Stream stream, int chunkSize)
            {
                this.stream = stream;
                this.chunkSize = chunkSize;
            }

            public void gfybm(Action<ArraySegment<byte>> callback)
            {
                // One buffer is reused for every chunk, so each ArraySegment is overwritten by the
                // next read, and a callback must copy any bytes it keeps.
                byte[] a = new byte[this.chunkSize];
                bool ok = false;

                do {
                    int o = 0;
                    int e = this.chunkSize;
                    int total = 0;
                    // The inner loop keeps reading until the buffer is full or Read returns 0.
                    // Example: chunkSize 4096 over 10000 bytes gives chunks of 4096, 4096 and
                    // 1808.
                    while (e > 0) {
                        int n = this.stream.Read(a, o, e);
                        if (n == 0) {
                            ok = true;
                            break;
                        }
                        o += n;
                        e -= n;
                        total += n;
                    }
                    
                    // An empty final pass is not delivered, so an empty stream produces no
                    // callback at all.
                    if (total > 0)
                        callback(new ArraySegment<byte>(a, 0, total));
                }
                while (!ok);
            }
        }
    }
}
