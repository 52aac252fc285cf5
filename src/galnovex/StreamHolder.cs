/*
 * Holds a stream that is either handed in directly or opened from a path by mkxrc.aonxl with the
 * stored mode, access, share and options, with offset bytes skipped after opening. With deferOpen
 * the open waits until the first GetStream call. Every later call returns that same stream. Close
 * closes it only if it was ever opened.
 */
namespace galnovex
{
    using System.IO;

    internal class StreamHolder
    {
        private readonly FileMode mode;
        private readonly FileAccess access;
        private readonly FileShare share;
        private readonly string path;
        private readonly long offset;

        private Stream stream;
        private mkxrc.wntxl options;

        private Stream Open()
        {
            Stream st = mkxrc.aonxl(this.path, this.mode, this.access, this.share, this.options);
            if (this.offset > 0) {
                bool ok = false;
                // The seek is relative to Current just after opening. If it throws, ok stays false
                // and the finally block closes the new stream before the exception propagates, so
                // the handle is not left open. An offset of zero or less skips seeking.
                try {
                    st.Seek(this.offset, SeekOrigin.Current);
                    ok = true;
                } finally {
                    if (!ok)
                        st.Close();
                }
            }
            return st;
        }

        public StreamHolder(string path, FileMode mode, FileAccess access, FileShare share, long offset,
            bool deferOpen, mkxrc.wntxl options)
        {
            this.options = options;
            this.mode = mode;
            this.access = access;
            this.share = share;
            this.path = path;
            this.offset = offset;
            if (!deferOpen)
                this.stream = this.Open();
        }

        public StreamHolder(Stream stream)
        {
            this.stream = stream;
        }

        public Stream GetStream()
        {   
            // The first call opens the stream on demand, and the result is kept for every later
            // call.
            if (this.stream == null)
                this.stream = this.Open();
            return this.stream;
        }

        public void Close()
        {
            if (this.stream != null)
                this.stream.Close();
        }
    }
}
