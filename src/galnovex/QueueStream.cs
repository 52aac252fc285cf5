/*
 * A first-in, first-out byte buffer. Writes append into 64 KiB arrays queued in order, and reads
 * take them from the front, so reading consumes data rather than moving a position. Length counts
 * bytes written but not yet read. Seeking is refused. ToArray drains everything still buffered.
 * Flush and Close do nothing, and Stream.Dispose calls Close, so disposing also leaves the
 * buffered data in place.
 */
namespace galnovex
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    internal class QueueStream : Stream
    {
        /** 
        * <summary>Size of each segment in the queue.</summary>
        */
        private const int SegmentSize = 65536;
        
        /// <summary>
        /// When the reader dequeues the newest segment, readSegment and writeSegment are the same
        /// array, so bytes written into it later are still read from it, with length tracking how
        /// many are valid.
        /// </summary>
        private byte[] readSegment;
        private int readOffset;
        private byte[] writeSegment;
        private int writeOffset;
        private Queue<byte[]> segments;
        private long length;

        public QueueStream()
        {
            this.readSegment = null;
            // Both offsets start at SegmentSize, so the first write allocates a segment and the
            // first read dequeues one; the null readSegment is never indexed because Read stops
            // while length is zero.
            this.readOffset = this.writeOffset = QueueStream.SegmentSize;
            this.segments = new Queue<byte[]>();
        }
        
        public override bool CanRead
        {
            get
            {
                return true;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return true;
            }
        }

        public override long Length
        {
            get
            {
                return this.length;
            }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            
            set
            {
                throw new NotSupportedException();
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long v)
        {
            throw new NotSupportedException();
        }
        
        public override void Flush()
        {
            // no-op
        }
        
        public override void Close()
        {
            // no-op
        }
        
        public override void WriteByte(byte value)
        {
            // Once the current segment is full, a new one is queued, so segments are read back in
            // the order they were filled.
            if (this.writeOffset == QueueStream.SegmentSize) {
                this.writeSegment = new byte[QueueStream.SegmentSize];
                this.writeOffset = 0;
                this.segments.Enqueue(this.writeSegment);
            }
            this.writeSegment[this.writeOffset] = value;
            this.writeOffset++;
            this.length++;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            while (count > 0) {
                // n is the room left in the current segment; it is zero when that segment is full
                // or none exists yet.
                int n = Math.Min(count, QueueStream.SegmentSize - this.writeOffset);
                if (n == 0) {
                    this.writeSegment = new byte[QueueStream.SegmentSize];
                    this.writeOffset = 0;
                    this.segments.Enqueue(this.writeSegment);
                    // Example: writing 100000 bytes into a full segment copies 65536 bytes on this
                    // pass and 34464 on the next.
                    n = Math.Min(count, QueueStream.SegmentSize);
                }

                Array.Copy(buffer, offset, this.writeSegment, this.writeOffset, n);
                offset += n;
                count -= n;
                this.writeOffset += n;
                this.length += n;
            }
        }
        
        public override int Read(byte[] buffer, int offset, int count)
        {
            int total = 0;
            while (true) {
                // Clamping to length stops a read at the last written byte; for example, length 10
                // and count 100 returns 10, and an empty stream returns 0.
                count = (int)Math.Min(count, this.length);
                if (count == 0)
                    break;
                
                // A new segment is dequeued only when the current one is used up; with length
                // above zero, the unread bytes must lie in a queued segment.
                if (this.readOffset == QueueStream.SegmentSize) {
                    this.readSegment = this.segments.Dequeue();
                    this.readOffset = 0;
                }
                
                // The copy stops at the end of the segment, so a read that spans segments takes
                // several passes of the loop.
                int n = Math.Min(count, QueueStream.SegmentSize - this.readOffset);
                Array.Copy(this.readSegment, this.readOffset, buffer, offset, n);
                this.readOffset += n;
                offset += n;
                count -= n;
                this.length -= n;
                total += n;
            } 
            return total;
        }
        
        /// <summary>
        /// Concatenates all parts of the queue into a bytearray.
        /// </summary>
        /// <remarks>
        /// The position in the stream is not reset. After a call to this method,
        /// the stream is empty.
        /// </remarks> 
        public byte[] ToArray()
        {
            int p = 0;
            // n counts the bytes still to copy and p is where the next Read writes into b.
            int n = (int)this.length;
            byte[] b = new byte[n];
            while (n > 0) {
                int k = this.Read(b, p, n);
                // Read returns zero here only if length disagrees with the bytes actually held in
                // the segments.
                if (k == 0)
                    throw new InvalidOperationException("Corrupted queue stream.");
                p += k;
                n -= k;
            }
            return b;
        }
    }
}
