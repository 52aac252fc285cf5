/*
 * Holds a fixed-capacity ring of bytes that one caller can fill with khdso while another drains it
 * with hxxzc (hqbsm takes a single byte, vqfuy empties it). All calls run under the same private
 * lock. The ring's state is the index of the oldest byte and the number of bytes stored (ssksv;
 * xkmub is the free space). Writes fail outright when they do not fit, while reads return
 * whatever is available, up to the requested length.
 */
using System;

namespace galnovex {
    internal class pkhkc
    {
        private readonly byte[]
        buffer;
        private int
        start;
        private int
        count;

        public int Capacity { get { return buffer.Length; }}

        public int xkmub { get { return buffer.Length - count; }}

        public int ssksv { get { return count; }}
        private readonly object
syncRoot=new object();
        public pkhkc(int capacity) {
            buffer = new byte[capacity];
        }

        public void khdso(byte[] data, int offset, int length) {
            lock (syncRoot) {
                if (length > xkmub)
                    throw new InvalidOperationException ("Not enough space in the buffer.");

                // The first free slot follows the last stored byte, wrapping past the end: with
                // capacity 8, start 6 and count 1, the write begins at index 7.
                int
                index = (start + count) % buffer.Length;

                count += length;

                int
                spaceAtTheBufferEnd = buffer.Length - index;

                if (length <= spaceAtTheBufferEnd) {
                    Array.Copy (data, offset, buffer, index, length);
                    return;
                }

                // Wrapped write: with capacity 8, index 6 and length 4, two bytes go to slots 6-7
                // and the other two to slots 0-1.
                Array.Copy (data, offset, buffer, index, spaceAtTheBufferEnd);
                Array.Copy (data, offset + spaceAtTheBufferEnd, buffer, 0, length - spaceAtTheBufferEnd);
            }
        }

        public int hxxzc(byte[] data, int offset, int length) {
            int amount;

            lock (syncRoot) {
                // Asking for more than is stored is not an error; the call just returns fewer
                // bytes, and 0 when the buffer is empty.
                length = Math.Min (length, count);

                if (length == 0)
                    return 0;

                int
                toCopy = buffer.Length - start;

                if (length <= toCopy) {
                    Array.Copy (buffer, start, data, offset, length);
                    start = (start + length) % buffer.Length;
                } else {
                    Array.Copy (buffer, start, data, offset, toCopy);
                    // Wrapped read: with capacity 8, start 6 and 4 stored bytes, slots 6-7 are
                    // copied first, then 2 bytes from slot 0, and start becomes 2.
                    start = length - toCopy;
                    Array.Copy (buffer, 0, data, offset + toCopy, start);
                }

                count -= length;
                amount = length;
            }

            return amount;
        }

        public int hqbsm() {
            lock (syncRoot) {
                if (count == 0)
                    throw new InvalidOperationException ("The buffer is empty.");

                byte value = buffer[start];
                start = (start + 1) % buffer.Length;
                count--;
                return value;
            }
        }

        public void vqfuy() {
            lock (syncRoot) {
                start = 0;
                count = 0;
            }
        }
    }
}
