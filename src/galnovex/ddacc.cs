/*
 * Stores protocol data in a growable byte view with a single pointer, position, that both reads
 * and writes advance, and a separate data length that writes extend. Write methods reserve room
 * through EnsureFreeSpace, which grows the storage in 4096-byte steps via EnsureCapacity; they
 * then store bytes at position and call UpdateLength. Most read methods check position plus the
 * requested size against the data length and throw yybdb before moving position.
 * Multi-byte integers are big-endian except in the machine-order methods (yuyrn, ireep,
 * ReadInt32Native), and strings use TextEncoding. Blocks, strings and mpints carry a big-endian
 * Int32 length prefix. Because writes and reads share position, written data is read back only
 * after aqqzp is moved back.
 */
namespace galnovex {
    using ArrayViews = eyczm;
    using ByteView = twqcv<byte>;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Represents a resizeable buffer for reading and writing data using <see cref="T:System.Byte"/>-type natural unit of information (<c>byte</c>/<c>uint8</c>).
    /// The buffer is a growable block of data that can be filled from one side and read/consumed from the other.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Buffers <em>never shrink</em> even when <see cref="eyniv"/> is set to a small value.
    /// </para>
    /// <para>Buffer is expected to be filled from one side and read from the other side. However, it is perfectly valid to write
    /// on a random position (using <see cref="aqqzp"/>) and even overwrite data that are already written. When read pointer
    /// is moved, data before the pointer are considered consumed.
    /// Consumed data are never re-read, data before read pointer are never examined.
    /// However <see cref="RemoveFromStart(int)"/> method can be used to remove first bytes of the buffer.</para>
    /// </remarks>
    internal class ddacc : teddo, System.IDisposable {
        /// <summary>
        /// Maximum volume of data allocated by a single buffer.
        /// </summary>
        public const int MaxDataLength = 1048576;
        private const string NotContiguousMessage = "Buffer is not available. Source view (ArrayView<byte>) is not contiguous memory. Consider using wncdr() method.";
        private const string NotAtZeroMessage = "Buffer is not available. Source view (ArrayView<byte>) does not start on offset 0. Consider using wncdr() method.";
        /// <summary>
        /// Default encoding used by the buffer.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;
        /// <summary>
        /// Internal buffer.
        /// </summary>
        private ByteView view;
        /// <summary>
        /// Position of read pointer in the buffer.
        /// </summary>
        private int position;
        /// <summary>
        /// Length of the data in the buffer. Data length is not related to the <see cref="view"/> size.
        /// </summary>
        private int length;
        /// <summary>
        /// Initializes a new empty instance of the <see cref="ddacc"/> class with the default capacity.
        /// </summary>
        public ddacc() : this(ArrayViews.qvniw(new byte[4096])) { this.length = 0; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ddacc"/> class with specified
        /// array serving as permanent buffer. The buffer is considered as containing the whole array.
        /// </summary>
        public ddacc(byte[] array) : this(ArrayViews.qvniw(array)) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ddacc"/> class with specified
        /// array serving as permanent buffer and data length. The buffer is considered as containing data of specified length.
        /// </summary>
        public ddacc(byte[] array, int dataLength) : this(ArrayViews.ruzyn(array, 0, dataLength)) { }
        /// <summary>
        /// Scratch space for reading multi-byte values.
        /// </summary>
        private readonly byte[] scratch = new byte[8];

        /// <summary>
        /// Initializes a new instance of the <see cref="ddacc"/> class with specified
        /// view serving as permanent buffer. The buffer is considered as containing data of the view's length.
        /// </summary>
        public ddacc(ByteView source) {
            // The whole source counts as data. A caller wanting an empty buffer over existing
            // storage must reset the length, as the parameterless constructor does after chaining
            // here.
            this.length = source.Length;
            this.view = source;
        }
        /// <summary>
        /// Disposes the buffer.
        /// </summary>
        public virtual void Dispose() { }

        /// <summary>
        /// Gets or sets <see cref="T:System.Text.Encoding"/> used by the buffer for reading and writing strings.
        /// </summary>
        public System.Text.Encoding TextEncoding {
            get {
                return encoding;
            }
            set {
                // Null is rejected because every string read and write goes through this encoding.
                if (value == null) throw new System.ArgumentNullException("value");
                encoding = value;
            }
        }

        /// <summary>
        /// Gets the entire buffer content, ignoring <see cref="aqqzp"/>.
        /// </summary>
        public byte[] yaxan() {
            // The copy always covers offsets 0 to eyniv, whatever aqqzp is, and the
            // new array does not follow later writes to the buffer.
            var buf = new byte[length];
            view.Slice(0, length).ozscp(buf);
            return buf;
        }

        /// <summary>
        /// Removes given number of bytes from the beginning of the buffer.
        /// </summary>
        /// <param name="byteCount">Number of bytes to remove.</param>
        /// <remarks><para>No matter how much bytes there is left in the buffer, left are always moved and <see cref="eyniv"/> and <see cref="aqqzp"/>
        /// are always decreased. Content beyond <see cref="eyniv"/> is uninitialized and applications should not assume it to be zeroed out.</para></remarks>
        public void RemoveFromStart(int byteCount) {
            // Example: with eyniv 50, aqqzp 30 and byteCount 10, the result is
            // eyniv 40 and aqqzp 20; with byteCount 40, aqqzp would go to -10
            // and is clamped to 0.
            var left = length - byteCount;
            view.xbhle(byteCount).ozscp(view);
            length = left;
            position -= byteCount;
            if (position < 0) position = 0;
        }

        /// <summary>
        /// Clears the buffer and resets its position to zero.
        /// </summary>
        public void Clear() {
            // Only the counters reset. The storage and its old bytes stay, since buffers never
            // shrink.
            length = 0;
            position = 0;
        }

        /// <summary>
        /// Gets or sets the length of the data in a buffer. This is the amount of data that can be read from the buffer.
        /// New data can be written to the buffer at the end of the buffer (from this position on).
        /// Content beyond this length is uninitialized and applications should not assume it to be zeroed out.
        /// </summary>
        public int eyniv {
            get {
                return length;
            }
            set {
                // Growing past woskz calls EnsureFreeSpace(value - position), which asks
                // EnsureCapacity for position + (value - position), that is value. Growing within
                // the storage only moves the length mark.
                if (value > view.Length) EnsureFreeSpace(value - position);
                length = value;
                // Shrinking pulls the pointer back with it: aqqzp 30 with eyniv set to
                // 20 leaves aqqzp at 20.
                if (position > length) position = length;
            }
        }
        /// <summary>
        /// Gets or sets a read pointer in buffer. Data before this pointer are considered to be consumed and can no more be read from the buffer.
        /// </summary>
        public int aqqzp {
            get {
                return position;
            }
            set {
                // Moving the pointer past eyniv extends eyniv to match, e.g. eyniv
                // 40 with aqqzp set to 100 gives eyniv 100. The storage is not grown
                // here; the next write grows it through EnsureFreeSpace.
                position = value;
                if (position > length) length = position;
            }
        }
        /// <summary>
        /// Gets size of the internal buffer.
        /// </summary>
        public int woskz {
            get { return view.Length; }
        }

        /// <summary>
        /// Gets direct access to the underlying buffer to avoid unnecessary copying and reallocations.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Typically can be used to read data on a socket (with <see cref="M:System.Array.Copy(System.Array,System.Int64,System.Array,System.Int64,System.Int64)"/>) without performing
        /// additional copy, as reading functions demand contiguous data. Source data must be of at least requested size and size of the buffer is not returned
        /// as a result of this operation.
        /// </para>
        /// <para>
        /// The array is <em>the actual buffer</em> and modifying it directly modifies the buffer.
        /// </para>
        /// <para>
        /// An exception is thrown if the content cannot be represented by a single array segment. E.g. if the initial segment of the buffer was already read with destructive
        /// read operation (<see cref="mbtyp(int)"/>) or if copy-on-write was used.
        /// </para>
        /// </remarks>
        public byte[] GetBuffer() {
            // The view's yqnzg array is handed out only when aiiww holds and yuhze is 0, so index
            // 0 of the returned array is buffer offset 0 and callers can index it directly.
            if (!view.aiiww) throw new yybdb(NotContiguousMessage);
            if (view.yuhze != 0) throw new yybdb(NotAtZeroMessage);
            return view.yqnzg;
        }

        /// <summary>
        /// Gets a byte at the offset from read pointer measured in bytes.
        /// </summary>
        /// <param name="index">Offset from read pointer, in bytes.</param>
        public byte this[int index] {
            // Offsets are relative to aqqzp, so this[0] is the next unread byte; the
            // indexer does not move the pointer.
            get { return view[position + index]; }
        }

        // read
        /// <summary>
        /// Reads (discards) given number of bytes from the buffer.
        /// </summary>
        /// <param name="byteCount">Number of bytes to read (discard).</param>
        /// <exception cref="yybdb"><para>Not enough data in the buffer.</para></exception>
        public void mbtyp(int byteCount) {
            var pos = position + byteCount;
            // On failure position is left unchanged, so the same skip can be retried after more
            // data is written.
            if (pos > length) throw new yybdb("Not enough data available.");
            position = pos;
        }
        /// <summary>
        /// Discards a string prefixed with its length.
        /// </summary>
        public void SkipString() {
            var count = kraab();
            // The four prefix bytes are already consumed when a negative length or one over
            // MaxDataLength (1048576) is rejected.
            if (count < 0 || count > MaxDataLength) throw new yybdb("Invalid length.");
            mbtyp(count);
        }

        /// <summary>
        /// Reads a byte from the buffer.
        /// </summary>
        /// <exception cref="yybdb"><para>Not enough data in the buffer.</para></exception>
        public byte pdokr() {
            // Uses >= because position equal to eyniv means nothing is left; for example
            // eyniv 5 and position 5 throws.
            if (position >= length) throw new yybdb("Not enough data available.");
            var result = view[position];
            position++;
            return result;
        }

        /// <summary>
        /// Reads an array of bytes from the buffer.
        /// </summary>
        /// <param name="target">Target buffer.</param>
        /// <param name="index">Index in the target buffer where the data are to be placed.</param>
        /// <param name="count">Number of bytes to read.</param>
        /// <exception cref="yybdb"><para>Not enough data in the buffer.</para></exception>
        public void rpxrz(byte[] target, int index, int count) {
            // A zero count returns before any range check, so it succeeds even at the end of the
            // data.
            if (count == 0) return;
            var next = position + count;
            if (next > length) throw new yybdb("Not enough data available.");
            // The bytes are copied into the caller's array, so the result stays intact when the
            // buffer's storage is later overwritten or reallocated.
            view.Slice(position, count).ozscp(ArrayViews.ruzyn(target, index, count));
            position = next;
        }

        /// <summary>
        /// Reads an array of bytes from the buffer.
        /// </summary>
        /// <param name="count">Number of bytes to read.</param>
        /// <exception cref="yybdb"><para>Not enough data in the buffer.</para></exception>
        public byte[] lwyaf(int count) {
            // A negative count fails here, in the array allocation, before any data is read.
            var buffer = new byte[count];
            rpxrz(buffer, 0, count);
            return buffer;
        }

        /// <summary>
        /// Returns requested portion of the buffer as <see cref="T:galnovex.twqcv`1"/> and moves the read pointer past it.
        /// </summary>
        /// <param name="count">Number of bytes to read.</param>
        /// <exception cref="yybdb"><para>Not enough data in the buffer.</para></exception>
        public twqcv<byte> ftmwo(int count) {
            // A zero count returns the nmkwy view without a range check.
            if (count == 0) return ByteView.nmkwy;
            var next = position + count;
            if (next > length) throw new yybdb("Not enough data available.");

            var mid = view.Slice(position, count);
            position = next;
            return mid;
        }

        /// <summary>
        /// Reads all remaining bytes in the buffer.
        /// </summary>
        /// <remarks>
        /// <para>To resend buffer entirely to another stream, application can use:
        /// <code>stream.Write(buf.Buffer, buf.aqqzp, buf.Length - buf.aqqzp);
        /// </code></para>
        /// </remarks>
        public byte[] floef() {
            // Takes eyniv minus aqqzp bytes and leaves aqqzp at eyniv; an
            // exhausted buffer yields an empty array.
            return lwyaf(length - position);
        }

        /// <summary>
        /// Reads specified number of bytes from stream and compare them with zero.
        /// </summary>
        /// <param name="count">Number of bytes to compare with zero.</param>
        /// <param name="exception">Exception to throw if some byte is not <c>0</c>.</param>
        /// <exception cref="yybdb"><para>Not enough data in the buffer.</para></exception>
        public void eqvnt(int count, System.Func<System.Exception> exception) {
            for (var i = 0; i < count; i++) {
                // Each byte is consumed as it is checked, so after a nonzero byte the pointer sits
                // just past it. The exception factory is invoked only then, and a null result
                // falls back to yybdb. Running out of data first throws from pdokr.
                if (pdokr() != 0) {
                    throw exception() ?? new yybdb("Zero data expected.");
                }
            }
        }

        /// <summary>
        /// Ensures that the buffer has at least specified length (reallocates buffer if needed). This is preallocation only, the data are NOT defined yet.
        /// </summary>
        public void EnsureCapacity(int capacity) {
            var len = capacity;
            // Storage that is already at least this large is kept, so the buffer never shrinks.
            if (view.Length >= len) return;
            // The size is rounded up to a multiple of 4096: a request for 5000 allocates 8192, and
            // a request for 4096 on smaller storage allocates exactly 4096. The old storage is
            // copied whole into the new array, so data and offsets survive.
            var newBuf = new byte[(len + 4095) & (~4095)];
            view.ozscp(newBuf);
            // After growth the buffer owns a fresh array, so an array handed out earlier by
            // GetBuffer no longer receives writes.
            view = newBuf;
        }

        /// <summary>
        /// Ensures that the buffer has at least required amount of free space (reallocates buffer if needed).
        /// </summary>
        /// <param name="count">Requested free space.</param>
        private void EnsureFreeSpace(int count) {
            // Free space is measured from position, the write pointer, not from eyniv.
            EnsureCapacity(position + count);
        }

        // tells length
        /// <summary>
        /// Increases <see cref="eyniv"/> to <see cref="aqqzp"/> if the latter is greater.
        /// </summary>
        private void UpdateLength() {
            // Only grows the length, so overwriting bytes inside existing data after moving
            // aqqzp back leaves eyniv as it was.
            if (position > length) length = position;
        }

        // write
        /// <summary>
        /// Writes a byte to the buffer.
        /// </summary>
        public void knwvg(byte value) {
            // Writes land at aqqzp, not at eyniv. After writing 3 bytes to a fresh
            // buffer, aqqzp and eyniv are both 3, and aqqzp must be set to 0
            // before the data can be read back.
            EnsureFreeSpace(1);
            view[position++] = value;
            UpdateLength();
        }

        /// <summary>
        /// Writes a boolean value to the buffer. <c>true</c> value is written as <c>0x01</c>, <c>false</c> as <c>0x00</c>.
        /// </summary>
        public void WriteBoolean(bool value) {
            EnsureFreeSpace(1);
            // avpgq treats any nonzero byte as true, so only 0x00 and 0x01 are produced here
            // but more values are accepted on read.
            view[position++] = value ? (byte)1 : (byte)0;
            UpdateLength();
        }

        /// <summary>
        /// Writes two bytes to the buffer in Big Endian (most significant byte first).
        /// </summary>
        public void qisrb(ushort value) {
            EnsureFreeSpace(2);
            // Example: 0x1234 is stored as 0x12 then 0x34.
            view[position++] = (byte)(value >> 8);
            view[position++] = (byte)(value & 0xff);
            UpdateLength();
        }

        /// <summary>
        /// Writes four bytes (<c>int32</c>/<c>uint32</c>) to the buffer in Big Endian (most significant byte first).
        /// </summary>
        public void pngmp(uint value) {
            EnsureFreeSpace(4);
            // Example: 0x11223344 is stored as 11 22 33 44; upnce reverses these bytes on
            // little-endian hosts to recover the value.
            view[position++] = (byte)(value >> 24);
            view[position++] = (byte)(value >> 16);
            view[position++] = (byte)(value >> 8);
            view[position++] = (byte)(value & 0xff);
            UpdateLength();
        }

        /// <summary>
        /// Writes four bytes (<c>int32</c>/<c>uint32</c>) to the buffer in the machine byte order.
        /// </summary>
        public void yuyrn(uint value) {
            // On a little-endian host 0x11223344 is stored as 44 33 22 11. On a big-endian host
            // the machine order already is big-endian, so pngmp gives the native layout.
            if (BitConverter.IsLittleEndian) {
                EnsureFreeSpace(4);
                view[position++] = (byte)(value & 0xff);
                view[position++] = (byte)(value >> 8);
                view[position++] = (byte)(value >> 16);
                view[position++] = (byte)(value >> 24);
                UpdateLength();
            }
            else {
                pngmp(value);
            }
        }

        /// <summary>
        /// Writes 8 bytes to the buffer in Big Endian (most significant byte first).
        /// </summary>
        public void WriteUInt64(ulong value) {
            EnsureFreeSpace(8);
            // Bytes are taken from the most significant down, so 0x0102030405060708 is stored as
            // 01 02 03 04 05 06 07 08.
            view[position++] = (byte)(value >> 56);
            view[position++] = (byte)(value >> 48);
            view[position++] = (byte)(value >> 40);
            view[position++] = (byte)(value >> 32);
            view[position++] = (byte)(value >> 24);
            view[position++] = (byte)(value >> 16);
            view[position++] = (byte)(value >> 8);
            view[position++] = (byte)(value & 0xff);
            UpdateLength();
        }

        /// <summary>
        /// Writes an array to the buffer.
        /// </summary>
        /// <param name="source">Source buffer.</param>
        /// <param name="index">Index in the buffer where the source data are located.</param>
        /// <param name="count">Number of bytes to write.</param>
        public void zcjxy(byte[] source, int index, int count) {
            xevry.ltuiw(source, index, count);
            // Room is reserved at the write pointer before copying, so the range from position to
            // position + count exists in the storage.
            EnsureFreeSpace(count);
            ArrayViews.ruzyn(source, index, count).ozscp(view.Slice(position, count));
            position += count;
            UpdateLength();
        }

        /// <summary>
        /// Writes a zero-terminated string.
        /// </summary>
        public void WriteZeroTerminatedString(string value) {
            // The string is encoded with TextEncoding and followed by one zero byte.
            // lhekn stops at the first zero, so text reads back whole only if
            // its encoded form holds no zero byte.
            cbysd(encoding.GetBytes(value));
            knwvg(0);
        }

        /// <summary>
        /// Writes a given amount of zeros.
        /// </summary>
        public void kwtad(int count) {
            // A zero or negative count writes nothing, unlike bhjqm, which rejects counts
            // of zero or less.
            EnsureFreeSpace(count);
            for (var i = 0; i < count; i++) view[position++] = 0;
            UpdateLength();
        }

        /// <summary>
        /// Writes a specified byte multiple times
        /// </summary>
        public void bhjqm(byte value, int byteCount) {
            // Throws for zero as well as for negative counts, so a caller with a possibly empty
            // run must test the count first.
            if (byteCount <= 0) throw new ArgumentOutOfRangeException(nameof(byteCount));

            EnsureFreeSpace(byteCount);
            for (var i = 0; i < byteCount; i++) view[position++] = value;
            UpdateLength();
        }

        /// <summary>
        /// Writes a signed 16-bit integer to a buffer at the current position.
        /// </summary>
        public void xwjnv(short value) {
            // The cast keeps the two's-complement bits, so -2 is written as 0xFF 0xFE.
            qisrb((ushort)value);
        }
        /// <summary>
        /// Writes a signed 32-bit integer to a buffer at the current position.
        /// </summary>
        public void hgher(int value) {
            // The cast keeps the bits: -1 is written as FF FF FF FF, and kraab returns -1
            // again.
            pngmp((uint)value);
        }
        /// <summary>
        /// Writes a signed 32-bit integer to a buffer at the current position in the machine byte order.
        /// </summary>
        public void yuyrn(int value) {
            yuyrn((uint)value);
        }
        /// <summary>
        /// Writes a signed 64-bit integer to a buffer at the current position.
        /// </summary>
        public void WriteInt64(long value) {
            WriteUInt64((ulong)value);
        }
        /// <summary>
        /// Writes a byte array to the buffer.
        /// </summary>
        public void cbysd(byte[] source) {
            zcjxy(source, 0, source.Length);
        }
        /// <summary>
        /// Writes an array to the buffer with <c>int32</c> length prefix.
        /// </summary>
        public void WriteBlock(byte[] source, int index, int count) {
            // The prefix is the byte count as a big-endian Int32, which kwvsu reads back. For
            // example, the two bytes 61 62 become 00 00 00 02 61 62.
            hgher(count);
            zcjxy(source, index, count);
        }
        /// <summary>
        /// Writes an array to the buffer with <c>int32</c> length prefix.
        /// </summary>
        public void ggrdy(byte[] source) {
            hgher(source.Length);
            zcjxy(source, 0, source.Length);
        }
        /// <summary>
        /// Writes a string prefixed with length to the buffer.
        /// </summary>
        public void pxmtn(string value) {
            // The prefix counts encoded bytes, not characters: in UTF-8 the one-character string
            // "é" is written as 00 00 00 02 C3 A9.
            var arr = encoding.GetBytes(value);
            WriteBlock(arr, 0, arr.Length);
        }
        /// <summary>
        /// Writes a string (names, namespaces) list to the buffer.
        /// </summary>
        /// <param name="value">The strings list to write.</param>
        public void WriteStringList(IEnumerable<string> value) {
            // A null list writes only a zero length, the same bytes as an empty string.
            // fjsnf returns it as a one-element array holding an empty string.
            if (value == null) {
                hgher(0);
            }
            else
                pxmtn(vsbil.bhikm(",", value));
        }
        /// <summary>
        /// Writes an SSH <c>mpint</c> to the buffer. The array is interpreted as unsigned value, negative numbers are NOT supported.
        /// </summary>
        public void wdwgf(byte[] value) {
            WriteMpint(value, 0, value.Length);
        }
        /// <summary>
        /// Writes an SSH <c>mpint</c> to the buffer. The array is interpreted as unsigned value, negative numbers are NOT supported.
        /// </summary>
        public void WriteMpint(byte[] value, int index, int count) {
            // Leading zero bytes are dropped first, so { 00 00 05 } is written as length 1
            // followed by 05.
            for (; count > 0 && value[index] == 0; index++, count--) ;
            // A zero byte is prepended when the first remaining byte has its top bit set, so the
            // mpint is not taken as negative: { 80 01 } becomes length 3 followed by 00 80 01.
            if (count == 0 || value[index] >= 128) {
                hgher(count + 1);
                knwvg(0);
            }
            else {
                hgher(count);
            }
            zcjxy(value, index, count);
        }

        /// <summary>
        /// Writes value to the buffer by using specified serializer.
        /// </summary>
        public void WriteValue(dfzrh serializer) {
            serializer.eecba(this);
        }

        /// <summary>
        /// Reads a value from the buffer.
        /// </summary>
        public bool avpgq() {
            // Any nonzero byte reads as true.
            return pdokr() != 0;
        }
        /// <summary>
        /// Reads a signed 64-bit integer from the buffer in Big Endian (most significant byte first).
        /// </summary>
        public Int64 kcrfb() {
            rpxrz(scratch, 0, 8);
            // The 8 bytes go into the shared scratch array and are reversed in place on
            // little-endian hosts, so BitConverter sees them in machine order; 00 00 00 00 00 00
            // 00 01 yields 1.
            if (BitConverter.IsLittleEndian) Array.Reverse(scratch, 0, 8);
            return BitConverter.ToInt64(scratch, 0);
        }
        /// <summary>
        /// Reads an unsigned 64-bit integer from the buffer in Big Endian (most significant byte first).
        /// </summary>
        public UInt64 nbqnb() {
            rpxrz(scratch, 0, 8);
            if (BitConverter.IsLittleEndian) Array.Reverse(scratch, 0, 8);
            return BitConverter.ToUInt64(scratch, 0);
        }
        /// <summary>
        /// Reads a signed 32-bit integer from the buffer in Big Endian (most significant byte first).
        /// </summary>
        public int kraab() {
            rpxrz(scratch, 0, 4);
            // Example: the bytes 00 00 01 02 are reversed to 02 01 00 00 on a little-endian host
            // and give 258.
            if (BitConverter.IsLittleEndian) Array.Reverse(scratch, 0, 4);
            return BitConverter.ToInt32(scratch, 0);
        }
        /// <summary>
        /// Reads a signed 32-bit integer from the buffer in the machine byte order.
        /// </summary>
        public int ReadInt32Native() {
            rpxrz(scratch, 0, 4);
            // There is no reversal; the bytes are taken in machine order, so 02 01 00 00 gives 258
            // on a little-endian host.
            return BitConverter.ToInt32(scratch, 0);
        }
        /// <summary>
        /// Reads an unsigned 32-bit integer from the buffer in Big Endian (most significant byte first).
        /// </summary>
        public UInt32 upnce() {
            rpxrz(scratch, 0, 4);
            // Values above Int32.MaxValue come back intact: FF FF FF FF gives 4294967295 here,
            // where kraab gives -1.
            if (BitConverter.IsLittleEndian) Array.Reverse(scratch, 0, 4);
            return BitConverter.ToUInt32(scratch, 0);
        }
        /// <summary>
        /// Reads an unsigned 32-bit integer from the buffer in the machine byte order.
        /// </summary>
        public UInt32 ireep() {
            rpxrz(scratch, 0, 4);
            return BitConverter.ToUInt32(scratch, 0);
        }
        /// <summary>
        /// Reads a signed 16-bit integer from the buffer in Big Endian (most significant byte first).
        /// </summary>
        public Int16 ntxgb() {
            rpxrz(scratch, 0, 2);
            // Example: FF FE gives -2 here and 65534 from iefhy.
            if (BitConverter.IsLittleEndian) Array.Reverse(scratch, 0, 2);
            return BitConverter.ToInt16(scratch, 0);
        }
        /// <summary>
        /// Reads an unsigned 16-bit integer from the buffer in Big Endian (most significant byte first).
        /// </summary>
        public ushort iefhy() {
            rpxrz(scratch, 0, 2);
            if (BitConverter.IsLittleEndian) Array.Reverse(scratch, 0, 2);
            return BitConverter.ToUInt16(scratch, 0);
        }

        /// <summary>
        /// Reads an array of bytes from the buffer with length prefix.
        /// </summary>
        /// <exception cref="yybdb"><para>Not enough data in the buffer.</para></exception>
        public byte[] kwvsu() {
            var count = kraab();
            // Lengths outside 0 to MaxDataLength (1048576) are rejected before allocating, so a
            // corrupt prefix cannot request a larger array. The four prefix bytes stay consumed.
            if (count < 0 || count > MaxDataLength) throw new yybdb("Invalid length.");
            var buffer = new byte[count];
            rpxrz(buffer, 0, count);
            return buffer;
        }

        /// <summary>
        /// Reads a zero-terminated string.
        /// </summary>
        public string lhekn() {
            Int32 index;
            // GetReadBuffer supplies an array and the offset matching the read pointer. count
            // starts at that offset, so after the scan count - index - 1 is the text length
            // without the terminator.
            var buffer = GetReadBuffer(out index);
            var count = index;
            byte ch;
            // Example: with the bytes 68 69 00 at the pointer, the loop consumes all three, count
            // ends at index + 3, and 2 bytes are decoded, giving "hi".
            do {
                if (position >= length) throw new yybdb("Not enough data available.");
                ch = view[position];
                position++;
                count++;
            } while (ch != 0);
            return encoding.GetString(buffer, index, count - index - 1);
        }

        /// <summary>
        /// Reads a string prefixed with length. Replaces invalid sequences with replacement char.
        /// </summary>
        public string mgylp() {
            return ReadStringCore(true);
        }

        /// <summary>
        /// Reads a string prefixed with length, replacing invalid sequences with replacement char if <paramref name="lenient"/> is <c>true</c>.
        /// </summary>
        private string ReadStringCore(bool lenient) {
            var nBytes = kraab();
            if (nBytes < 0 || nBytes > MaxDataLength) throw new yybdb("Invalid length");
            var next = position + nBytes;
            if (next > length) throw new yybdb("Not enough data available.");
            // Length and availability are both checked before anything is decoded. A zero length
            // returns an empty string with the pointer already past the prefix.
            if (nBytes == 0) return "";
            Int32 index;
            var buffer = GetReadBuffer(out index);
            string result;
            if (lenient) result = Rebex.EncodingTools.kfvcj(encoding, buffer, index, nBytes);
            else result = encoding.GetString(buffer, index, nBytes);
            // The pointer moves past the text only after decoding, so an exception from the
            // decoder leaves it just after the length prefix.
            position = next;
            return result;
        }

        /// <summary>
        /// Returns internal buffer and relative index to read from the specified buffer.
        /// </summary>
        /// <remarks>
        /// It is not possible to obtain underlying buffer data directly without using copying because reading methods are parametrized
        /// by start index rather than start pointer (an approach of unsafe implementations) to avoid security issues and additional tests.
        /// </remarks>
        private byte[] GetReadBuffer(out int index) {
            // When wptwu is set, the array is a copy of the whole view from bavyf(), so the
            // read pointer itself is the index. Otherwise it is the view's yqnzg array, and the
            // offset is position plus yuhze, which turns the buffer-relative read pointer into an
            // index in that array.
            var buf = view.wptwu;
            var origin = buf ? view.bavyf() : view.yqnzg;
            index = buf ? position : position + view.yuhze;
            return origin;
        }

        /// <summary>
        /// Reads a string prefixed with length using the buffer encoding as it is.
        /// </summary>
        public string puwej() {
            return ReadStringCore(false);
        }

        /// <summary>
        /// Returns internal buffer. The application can alter the content.
        /// </summary>
        public ByteView wncdr() {
            // Returns the whole storage, including bytes beyond eyniv; its size is
            // woskz.
            return view;
        }

        /// <summary>
        /// Returns a view of the internal buffer up to the read pointer.
        /// </summary>
        public ByteView vgtka() {
            // The view ends at aqqzp, the write pointer. It therefore covers what was
            // written when writing started at offset 0, and ignores data beyond aqqzp.
            return view.Slice(0, position);
        }

        /// <summary>
        /// Returns internal buffer. The internal buffer is replaced by an empty view and read and write positions are set to zero.
        /// </summary>
        public ByteView svdjs() {
            var origin = view;
            // The buffer keeps working after detaching: the next write grows the empty view
            // through EnsureCapacity into a fresh 4096-byte array.
            view = ByteView.nmkwy;
            Clear();
            return origin;
        }

        /// <summary>
        /// Takes a buffer and replace internal buffer with given one. This internal buffer is returned back from the buffer as a result.
        /// Read position is set to zero and the data length to the length of the given buffer.
        /// </summary>
        public ByteView ftcwd(ByteView replacement) {
            var old = view;
            position = 0;
            // The whole replacement counts as data, ready to be read from offset 0, and no
            // capacity rounding is applied.
            length = replacement.Length;
            view = replacement;
            return old;
        }

        /// <summary>
        /// Reads a string list from the buffer. The default implementation splits buffer content by commas.
        /// </summary>
        public string[] fjsnf() {
            // Splits on every comma, so an empty string gives one empty element, and "a,,b" gives
            // three elements with an empty middle one.
            return mgylp().Split(',');
        }

        /// <summary>
        /// Reads positive number in <c>mpint</c> (SSH bignum) format.
        /// </summary>
        public byte[] kipwq() {
            var count = kraab();
            // The length limit here is 4096 bytes, far below MaxDataLength.
            if (count < 0 || count > 4096) throw new yybdb("Invalid length.");
            byte ch = 0;
            // Leading zero bytes, including the sign byte WriteMpint adds, are consumed one at a
            // time. If the length runs out first, the result is an empty array.
            do {
                if (count == 0) return new byte[0];
                ch = pdokr();
                count--;
            } while (ch == 0);

            // Example: length 3 with the bytes 00 80 01 consumes 00, stops at 80 with count 1, and
            // returns the 2-byte array 80 01.
            var newBuf = new byte[count + 1];
            newBuf[0] = ch;
            rpxrz(newBuf, 1, count);
            return newBuf;
        }
    }
}
