/*
 * Connects a write-only stream and a read-only stream through one bounded pkhkc buffer, so bytes
 * written on one thread can be read on another. WriterStream and ReaderStream forward to their
 * owner's private Write, Read, ReadByte and close methods. writeLock and readLock let one writer
 * and one reader proceed at a time, while syncRoot guards the buffer and the closed flags. A
 * writer blocks on writerEvent while the buffer is full and a reader blocks on readerEvent while
 * it is empty; each side sets the other's event when it moves the buffer out of that state.
 * Closing the write end makes reads report end of stream once the buffer is drained.
 */
namespace galnovex {
    using System;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Represents pair of streams connected with <see cref="WriteEnd"/> and <see cref="ReadEnd"/>.
    /// Data written to <see cref="WriteEnd"/> can be read from <see cref="ReadEnd"/>.
    /// </summary>
    /// <remarks>
    /// <para>The streams use the same buffer.</para>
    /// </remarks>
    internal class StreamPair {
        /// <summary>
        /// General lock.
        /// </summary>
        private readonly object syncRoot;
        /// <summary>
        /// Lock for writing
        /// </summary>
        private readonly object writeLock;
        /// <summary>
        /// Lock for reading
        /// </summary>
        private readonly object readLock;
        /// <summary>
        /// Event for readers
        /// </summary>
        private readonly System.Threading.ManualResetEvent readerEvent;
        /// <summary>
        /// Event for writers
        /// </summary>
        private readonly System.Threading.ManualResetEvent writerEvent;
        /// <summary>
        /// Buffer for stream data.
        /// </summary>
        private readonly pkhkc buffer;
        /// <summary>
        /// Write end.
        /// </summary>
        private readonly System.IO.Stream writer;
        /// <summary>
        /// Read end.
        /// </summary>
        private readonly System.IO.Stream reader;
        /// <summary>
        /// True if the write end was closed.
        /// </summary>
        private volatile bool writeClosed;
        /// <summary>
        /// True if the read end was closed.
        /// </summary>
        private volatile bool readClosed;

        /// <summary>
        /// Gets <c>true</c> if there are data in the buffer or the stream is disposed (so the application can read data from the buffer or know that the
        /// stream was closed). Gets <c>false</c> if the buffer is empty and there are more data to write.
        /// </summary>
        /// <remarks>
        /// <para>This property retains its value until any read or write operation is performed on the stream.</para>
        /// </remarks>
        public bool IsReadReady {
            get {
                lock (syncRoot) {
                    // A closed write end counts as ready, so a reader polling this also learns of
                    // the end of stream. An empty buffer with the write end still open gives
                    // false.
                    return writeClosed || buffer.ssksv > 0;
                }
            }
        }
        /// <summary>
        /// Gets the source (write-only) end of this <see cref="StreamPair"/> instance.
        /// </summary>
        public System.IO.Stream WriteEnd {
            get {
                return writer;
            }
        }

        /// <summary>
        /// Gets the target (read-only) end of this <see cref="StreamPair"/> instance.
        /// </summary>
        public System.IO.Stream ReadEnd {
            get {
                return reader;
            }
        }

        /// <summary>
        /// Initializes stream instance.
        /// </summary>
        public StreamPair(int capacity) {
            syncRoot = new object();
            writeLock = new object();
            readLock = new object();
            readerEvent = new ManualResetEvent(false);
            writerEvent = new ManualResetEvent(false);
            // capacity sizes the pkhkc buffer, which is the most a writer can hand over before it
            // blocks.
            buffer = new pkhkc(capacity);
            writer = new WriterStream(this);
            reader = new ReaderStream(this);
        }

        /// <summary>
        /// Occurs when the data are read from a full buffer.
        /// </summary>
        /// <remarks>
        /// <para>When this event occurs, <see cref="FreeSpace"/> value is greater than 0.</para>
        /// </remarks>
        public event System.EventHandler DataRead;
        /// <summary>
        /// Occurs when the data are written to the buffer or the write end is closed.
        /// </summary>
        /// <remarks>
        /// <para>When this event occurs, <see cref="IsReadReady"/> value is <c>true</c>.</para>
        /// </remarks>
        public event System.EventHandler DataWritten;
        /// <summary>
        /// Gets the free space in the buffer.
        /// </summary>
        public int FreeSpace {
            get {
                lock (syncRoot) {
                    // Read under syncRoot so the value matches a consistent buffer state, though a
                    // concurrent Write or Read can change it as soon as the lock is released.
                    return buffer.xkmub;
                }
            }
        }

        /// <summary>
        /// Writes a byte to stream.
        /// </summary>
        private void WriteByte(byte value) {
            // Allocates a one-byte array and takes the full Write path, including blocking while
            // the buffer is full.
            Write(new byte[] { value }, 0, 1);
        }

        /// <summary>
        /// Writes data to stream.
        /// </summary>
        private void Write(byte[] data, int offset, int count) {
            xevry.ltuiw(data, offset, count);

            bool raisedWritten = false;
            // writeLock is held for the whole call, even while waiting, so another writer cannot
            // interleave its chunks with this call's bytes.
            lock (writeLock) {
                while (count > 0) {
                    lock (syncRoot) {
                        // Checked on every pass, so a writer waiting for space throws
                        // ObjectDisposedException once Dispose closes the write end and sets
                        // writerEvent.
                        if (writeClosed) throw new ObjectDisposedException("Stream");
                        // Copies as much as fits. With capacity 4 and a slow reader, writing 10
                        // bytes stores 4, waits until a read frees space, and repeats until all 10
                        // are stored.
                        var len = Math.Min(count, buffer.xkmub);
                        if (len > 0) {
                            // Readers wait only while the buffer is empty, so readerEvent needs
                            // setting only on the move out of that state.
                            if (buffer.ssksv == 0) {
                                readerEvent.Set();
                            }
                            buffer.khdso(data, offset, len);
                            offset += len;
                            count -= len;
                            raisedWritten = true;
                            continue;
                        }
                        else {
                            if (readClosed) throw new System.IO.IOException("The read end is closed.");
                            writerEvent.Reset();
                        }
                    }

                    // writerEvent was reset while syncRoot was held, and Read sets it under the
                    // same lock when it takes data from a full buffer, so a wake-up that arrives
                    // before this wait is not lost.
                    writerEvent.WaitOne();
                }
            }

            // DataWritten is raised once per call, after both locks are released, and only if at
            // least one byte was stored.
            if (raisedWritten) {
                var h = DataWritten;
                if (h != null) h(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads data from stream.
        /// </summary>
        private int Read(byte[] data, int offset, int count) {
            xevry.ltuiw(data, offset, count);
            // A zero count returns 0 at once without waiting for data.
            if (count == 0) return 0;

            bool raisedRead = false;
            lock (readLock) {
                for (; ; ) {
                    lock (syncRoot) {
                        // After the read end is closed, every call returns 0, even while data is
                        // still buffered.
                        if (readClosed) return 0;
                        if (buffer.ssksv > 0) {
                            // Writers wait only while the buffer is full, so writerEvent is set
                            // and DataRead raised only when this read takes data out of a full
                            // buffer.
                            if (buffer.xkmub == 0) {
                                writerEvent.Set();
                                raisedRead = true;
                            }
                            // The call returns hxxzc's result rather than the requested count.
                            count = buffer.hxxzc(data, offset, count);
                            break;
                        }
                        else {
                            // An empty buffer with the write end closed means end of stream, which
                            // is reported as 0 in the usual Stream convention.
                            if (writeClosed) return 0;
                            readerEvent.Reset();
                        }
                    }

                    // readerEvent was reset under syncRoot, and Write sets it under the same lock
                    // when it stores into an empty buffer, so new data arriving before this wait
                    // is not missed.
                    readerEvent.WaitOne();
                }
            }

            if (raisedRead) {
                var h = DataRead;
                if (h != null) h(this, EventArgs.Empty);
            }

            return count;
        }

        /// <summary>
        /// Reads a byte from stream.
        /// </summary>
        private int ReadByte() {
            // Where Read returns 0 after the read end is closed, this throws
            // ObjectDisposedException instead; the flag is volatile, so it is read here without
            // the lock.
            if (readClosed) throw new ObjectDisposedException("Stream");

            bool raisedRead = false;
            int result;
            lock (readLock) {
                for (; ; ) {
                    lock (syncRoot) {
                        if (buffer.ssksv > 0) {
                            if (buffer.xkmub == 0) {
                                writerEvent.Set();
                                raisedRead = true;
                            }
                            result = buffer.hqbsm();
                            break;
                        }
                        else {
                            // -1 is the Stream convention for end of stream: the buffer is empty
                            // and the write end is closed.
                            if (writeClosed) return -1;
                            if (readClosed) throw new ObjectDisposedException("Stream");
                            readerEvent.Reset();
                        }
                    }

                    readerEvent.WaitOne();
                }
            }

            if (raisedRead) {
                var h = DataRead;
                if (h != null) h(this, EventArgs.Empty);
            }

            return result;
        }

        /// <summary>
        /// Disables further write on stream.
        /// </summary>
        private void CloseWrite() {
            lock (syncRoot) {
                writeClosed = true;
                // Setting readerEvent wakes a reader blocked on an empty buffer, which then sees
                // writeClosed and returns end of stream.
                readerEvent.Set();
            }
            // DataWritten fires on close too, at a point where IsReadReady is true, so handlers
            // waiting for data also learn of the end.
            var h = DataWritten;
            if (h != null) h(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disables further read on stream.
        /// </summary>
        private void CloseRead() {
            lock (syncRoot) {
                // Both events are set so a blocked reader or writer wakes and sees the flag.
                readClosed = true;
                readerEvent.Set();
                writerEvent.Set();
            }
        }

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        public void Dispose() {
            lock (syncRoot) {
                buffer.vqfuy();
                // CloseWrite and CloseRead are called while syncRoot is already held. Monitor
                // locks are reentrant for the same thread, so these calls do not block.
                CloseWrite();
                CloseRead();
                // writerEvent is set last, so writers blocked on a full buffer wake, see
                // writeClosed and throw ObjectDisposedException.
                writerEvent.Set();
            }
        }

        /// <summary>
        /// Write-only stream.
        /// </summary>
        private class WriterStream : uklkd {
            /// <summary>
            /// Stream instance.
            /// </summary>
            private readonly StreamPair owner;

            /// <summary>
            /// Initializes new writer instance of the given stream pair.
            /// </summary>
            public WriterStream(StreamPair owner) {
                this.owner = owner;
            }

            /// <inheritdoc/>
            public override bool CanRead {
                get { return false; }
            }
            /// <inheritdoc/>
            public override bool CanSeek {
                get { return false; }
            }
            /// <inheritdoc/>
            public override bool CanWrite {
                get { return true; }
            }
            /// <inheritdoc/>
            public override void Flush() { }

            /// <inheritdoc/>
            public override long Length {
                get { throw new NotSupportedException(); }
            }
            /// <inheritdoc/>
            public override long Position {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }
            /// <inheritdoc/>
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            /// <inheritdoc/>
            public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new NotSupportedException(); }
            /// <inheritdoc/>
            public override void SetLength(long value) { throw new NotSupportedException(); }
            /// <inheritdoc/>
            public override void Write(byte[] buffer, int offset, int count) { owner.Write(buffer, offset, count); }

            /// <inheritdoc/>
            protected override void fchyg() { owner.CloseWrite(); }
        }

        /// <summary>
        /// Read-only stream.
        /// </summary>
        private class ReaderStream : uklkd {
            /// <summary>
            /// Stream instance.
            /// </summary>
            private readonly StreamPair owner;

            /// <summary>
            /// Initializes new reader instance of the given stream pair.
            /// </summary>
            public ReaderStream(StreamPair owner) {
                this.owner = owner;
            }

            /// <inheritdoc/>
            public override bool CanRead {
                get { return true; }
            }
            /// <inheritdoc/>
            public override bool CanSeek {
                get { return false; }
            }
            /// <inheritdoc/>
            public override bool CanWrite {
                get { return false; }
            }
            /// <inheritdoc/>
            public override void Flush() { }

            /// <inheritdoc/>
            public override long Length {
                get { throw new NotSupportedException(); }
            }
            /// <inheritdoc/>
            public override long Position {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }
            /// <inheritdoc/>
            public override int Read(byte[] buffer, int offset, int count) { return owner.Read(buffer, offset, count); }
            /// <inheritdoc/>
            public override int ReadByte() { return owner.ReadByte(); }
            /// <inheritdoc/>
            public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new NotSupportedException(); }
            /// <inheritdoc/>
            public override void SetLength(long value) { throw new NotSupportedException(); }
            /// <inheritdoc/>
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }

            /// <inheritdoc/>
            protected override void fchyg() { owner.CloseRead(); }
        }
    }
}
