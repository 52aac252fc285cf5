/*
 * Keeps stream data in memory as a list of equal-sized byte arrays, so a large stream never needs
 * one contiguous buffer. A byte at position p lives in chunk p / chunkSize at offset p %
 * chunkSize. Read and Write cross chunk boundaries using that mapping, while SetLength and Write
 * grow or trim the list. Length can be smaller than the reserved chunk space, and the position can
 * lie past Length, in which case the next Write first extends the stream. The chunk list, chunk
 * size and length can be saved under a key prefix and restored; the position is not saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security;
using galnovex;

namespace galnovex
{
	/// <summary>
	/// Represents a sparse memory stream that starts on a 0th chunk by default, instead of 1st.
	/// </summary>
	internal class SparseMemoryStream : uklkd, idlow<byte>, ubncv<byte>, mfdjm
	{
		/// <summary>
		/// Size of standard buffer to use.
		/// </summary>
		public const int StandardBufferSize = 1024;
		/// <summary>
		/// Used by the parameterless constructor; it passes the constructor's checks because it is
		/// a power of two and a multiple of StandardBufferSize.
		/// </summary>
		public const int DefaultChunkSize = 65536;
		
		// count(chunks)*chunkSize >= length
		private readonly List<byte[]> chunks;
		/// <summary>
		/// Fixed for the life of the stream; every chunk added by AddChunks has exactly this
		/// length.
		/// </summary>
		private readonly int chunkSize; // chunk size, i.e., page size

		/// <summary>
		/// Logical length of the stream; bytes in the last chunk beyond it are reserved but not
		/// part of the stream.
		/// </summary>
		private long length; // length
		private long position; // position
		private const int LowestPageNumber = 1; // lowest page number

		/// <summary>
		/// Initializes a new instance of the <code>SparseMemoryStream</code> class with a 64KB chunk size.
		/// </summary>
		public SparseMemoryStream()
			: this(DefaultChunkSize)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <code>SparseMemoryStream</code> class with the specified chunk size.
		/// </summary>
		/// <param name="chunkSize">Size of internal chunk in bytes.</param>
		public SparseMemoryStream(int chunkSize)
		{
			// Accepts only positive powers of two that are also multiples of 1024, such as 1024 or
			// 65536. A value of 1536 fails the power-of-two test, and 512 fails the multiple test.
			if (chunkSize <= 0 || (chunkSize % StandardBufferSize) != 0 || !IsPowerOfTwo(chunkSize))
				throw new ArgumentException("chunkSize");

			this.chunkSize = chunkSize;
			chunks = new List<byte[]>();
			position = 0;
			length = 0;
		}

		/// <summary>
		/// Gets a value indicating whether the current stream supports reading.
		/// </summary>
		public override bool CanRead
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether the current stream supports seeking.
		/// </summary>
		public override bool CanSeek
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether the current stream supports writing.
		/// </summary>
		public override bool CanWrite
		{
			get { return true; }
		}

		/// <summary>
		/// Reserved space.
		/// </summary>
		public long ReservedSpace
		{
			get { return (long)chunks.Count * chunkSize; }
		}

		/// <summary>
		/// Gets or sets the position within the current stream. 
		/// </summary>
		/// <value>Position within the current stream.</value>
		public override long Position
		{
			get { return position; }
			set
			{
				// Any non-negative position is accepted, even one past Length. Reads there return
				// 0 bytes, and a write first extends the stream up to it.
				if (value < 0)
					throw dbrab.jsxtt("value", value, "Argument is out of range of valid values.");
				position = value;
			}
		}

		/// <summary>
		/// Gets the length (hole size included) in bytes of the stream in bytes.
		/// </summary>
		public override long Length
		{
			get { return length; }
		}

		/// <summary>
		/// Flushes its own buffers. 
		/// </summary>
		public override void Flush()
		{
			// not needed
		}

		/// <summary>
		/// Sets the position within the current stream. 
		/// </summary>
		/// <param name="offset">Byte offset relative to the <code>origin</code> parameter.</param>
		/// <param name="origin">Reference point used to obtain the new position.</param>
		/// <returns></returns>
		public override long Seek(long offset, SeekOrigin origin)
		{
			// An unrecognized origin leaves the position unchanged. Negative targets are rejected
			// by the Position setter, so the position is never changed to them.
			switch (origin)
			{
				case SeekOrigin.Begin:
					Position = offset;
					break;

				case SeekOrigin.Current:
					Position = Position + offset;
					break;

				case SeekOrigin.End:
					Position = Length + offset;
					break;
			}

			if (Position < 0)
			{
				throw dbrab.jsxtt("offset", offset, "Argument is out of range of valid values.");
			}

			return Position;
		}

		/// <summary>
		/// Sets the length of the current stream. 
		/// </summary>
		/// <param name="value">Stream length.</param>
		public override void SetLength(long value)
		{
			if (value < 0)
			{
				throw dbrab.jsxtt("value", value, "Argument is out of range of valid values.");
			}

			// Length 0 drops every chunk; the steps below then leave the list empty.
			if (value == 0)
			{
				ClearChunks();
			}

			if (value > ReservedSpace)
			{
				// Adds one more chunk than the division gives, and the trimming step below removes
				// any chunk that turns out to be extra. With chunkSize 1024 and an empty list,
				// SetLength(2048) adds 3 chunks, then removes (3072 - 2048) / 1024 = 1 of them,
				// leaving 2.
				long capacity = (value - ReservedSpace) / chunkSize + 1;
				AddChunks(capacity);
			}

			if (value < ReservedSpace)
			{
				// Only whole unused chunks are removed, and a partly used last chunk stays.
				// Shrinking 3 chunks of 1024 bytes to length 1500 removes (3072 - 1500) / 1024 = 1
				// chunk.
				long remove = (ReservedSpace - value) / chunkSize;
				RemoveChunks(remove);
				var tail = GetChunk(value);
				if (tail != null)
				{
					int start = GetOffset(value);
					Array.Clear(tail, start, tail.Length - start);
				}
			}

			length = value;

			// Keeps the position inside the new length by moving it to the end of the stream, or
			// to 0 when the stream becomes empty. With a new length of 1500, a position of 2000
			// becomes 1500.
			if (Position > Length)
			{
				Position = Length;
			}
		}

		/// <summary>
		/// Gets the <code>index</code><sup>1</sup>th byte of the stream.
		/// </summary>
		/// <param name="index">Zero-based index.</param>
		/// <returns>Value.</returns>
		public virtual byte GetByte(long index)
		{
			// The index must address an existing byte, from 0 through Length - 1.
			if (index < 0 || index > Length - 1)
			{
				throw dbrab.jsxtt("index", index, "Argument is out of range of valid values.");
			}
			var page = GetChunk(index);
			var offset = GetOffset(index);
			return page[offset];
		}

		/// <summary>
		/// Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
		/// </summary>
		/// <param name="buffer">Buffer that is used to copy the bytes to.</param>
		/// <param name="offset">Byte offset in the buffer at which to begin storing data from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream.</param>
		/// <returns>The number of bytes that were read into the buffer.</returns>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0)
				throw new ArgumentException("offset");
			if (count < 0)
				throw new ArgumentException("count");
			if (!IsValidRange(buffer, offset, count))
				throw new ArgumentException("buffer");

			int remain = count;
			int bufpos = offset;
			int readed = 0;

			// An empty list, or a position at or past Length, returns 0, which marks the end of
			// the stream.
			if (!HasChunks() || position >= length)
			{
				return readed;
			}

			var chunk = GetCurrentChunk();
			var current = GetCurrentOffset();
			// Bytes left before Length. This caps each copy so reserved but unused space in the
			// last chunk is never returned.
			long disk = Length - Position;
			// Copies piece by piece across chunk boundaries, and every chunk after the first
			// starts at offset 0. With chunkSize 1024, position 1000, Length 1500 and count 800,
			// it copies 24 bytes from the first chunk and 476 from the next, returning 500.
			while (chunk != null && remain > 0 && disk > 0)
			{
				int buf = chunk.Length - current;
				// do not copy more bytes than reserved for stream
				buf = disk > int.MaxValue ? buf : Math.Min(buf, Convert.ToInt32(disk));
				int len = Math.Min(remain, buf);
				Array.Copy(chunk, current, buffer, bufpos, len);
				readed += len;
				remain -= len;
				bufpos += len;
				position += len;
				disk -= len;
				current = 0;
				chunk = GetCurrentChunk();
			}
			return readed;
		}

		/// <summary>
		/// Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written. 
		/// </summary>
		/// <param name="buffer">Source buffer.</param>
		/// <param name="offset">Byte offset into buffer that represents the first byte to copy to the current stream.</param>
		/// <param name="count">The number of bytes to write to the current stream.</param> 
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0)
				throw new ArgumentException("offset");
			if (count < 0)
				throw new ArgumentException("count");

			// A position past Length is first turned into a real length so that chunks exist up to
			// it; chunks added there start as new zero-filled arrays.
			if (Position > Length)
			{
				SetLength(Position + 1); // ensure space
			}

			int bufpos = offset;
			int remain = count;
			int current = GetCurrentOffset();

			while (remain > 0)
			{
				// Gets the chunk holding the current position, or appends one when the position
				// falls just past the last chunk.
				var chunk = GetOrAddCurrentChunk();
				int buf = chunk.Length - current;
				int len = Math.Min(remain, buf);
				Array.Copy(buffer, bufpos, chunk, current, len);
				remain -= len;
				bufpos += len;
				long newencp = position + len; // new
				// Length only grows here, so overwriting bytes inside the stream keeps its length.
				if (length < newencp)
				{
					length = newencp;
				}
				position = newencp;
				current = 0;
			}
		}

		/// <summary>
		/// Writes entire stream onto <code>stream</code><sup>1</sup>.
		/// </summary>
		/// <param name="stream">Target stream.</param>
		public void WriteTo(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			ForEachChunk((chunk, count) => stream.Write(chunk, 0, count));
		}

		/// <summary>
		/// Passes the entire stream, chunk by chunk, into a specific method.
		/// </summary>
		/// <param name="action">Method to call for each chunk of stream.<br/><br/>A byte array containing the data. Only <code>count</code><sup>1</sup> bytes are meaningful.<br/><br/>The number of bytes in the <code>chunk</code><sup>2</sup> array.</param>
		public virtual void ForEachChunk(Action<byte[], int> action)
		{
			if (action == null)
				throw new ArgumentNullException("action");

			// Sets the position to 0 as a side effect, so the position is not preserved across
			// this call.
			ResetPosition();

			long remainingCount = Length;
			long chunkSize = this.chunkSize;
			foreach (var chunk in chunks)
			{
				// The last used chunk is passed with only the bytes below Length, and any chunk
				// past Length is passed with a count of 0.
				int count = Convert.ToInt32(Math.Min(remainingCount, chunkSize));
				action(chunk, count);

				remainingCount -= count;
			}
		}

		/// <summary>
		/// Writes the whole stream onto a chunk-by-chunk action.
		/// </summary>
		/// <param name="action">The method to call for each chunk of stream. The action is passed a <see cref="ArraySegment{T}"/> containing the data.</param>
		public void ForEachSegment(Action<ArraySegment<byte>> action)
		{
			if (action == null)
				throw new ArgumentNullException("action");

			ForEachChunk((chunk, count) => action(new ArraySegment<byte>(chunk, 0, count)));
		}

		/// <summary>
		/// Gets allocated memory as a byte array that holds a whole stream.
		/// </summary>
		/// <returns>stream buffer</returns>
		public virtual byte[] ToArray()
		{
			if (!HasChunks())
			{
				return new byte[0];
			}

			// Reads from position 0 through the normal Read path, so the position ends at Length.
			// For lengths up to int.MaxValue, a single Read returns everything.
			ResetPosition();

			long remaining = Length;
			byte[] result = new byte[remaining];
			int offset = 0;

			while (remaining > 0)
			{
				// huge data hack
				int chunkSize = remaining > int.MaxValue ? int.MaxValue : Convert.ToInt32(remaining);

				int read = Read(result, offset, chunkSize);

				offset += read;
				remaining -= read;
			}

			return result;
		}

		/// <summary>
		/// Returns a bounded readable and seekable section of a stream.
		/// </summary>
		/// <param name="begin">Beginning of the stream.</param>
		/// <param name="count">Length of the section.</param>
		/// <returns>A stream.</returns>
		public lxphl GetSeekableSection(long begin, long count)
		{
			// The section spans count bytes of this stream from begin and is created with
			// lxphl.ozdjn.mhquu; GetReadableSection differs only by passing lxphl.ozdjn.czaco.
			return new lxphl(this, begin, count, lxphl.ozdjn.mhquu);
		}

		/// <summary>
		/// Returns a bounded readable stream of a stream.
		/// </summary>
		/// <param name="begin">Beginning of the region.</param>
		/// <param name="count">Length of the region.</param>
		/// <returns>A stream.</returns>
		public lxphl GetReadableSection(long begin, long count)
		{
			return new lxphl(this, begin, count, lxphl.ozdjn.czaco
			);
		}
		
		private void ResetPosition()
		{
			position = 0;
		}

		private void RemoveChunks(long count)
		{
			for (int i = 0; i < count; i++)
			{
				// Removes from the end, so the chunks holding the start of the stream stay in
				// place.
				chunks.RemoveAt(chunks.Count - 1);
			}
		}

		private void ClearChunks()
		{
			chunks.Clear();
		}

		private void AddChunks(long count)
		{
			for (int i = 0; i < count; i++)
			{
				chunks.Add(new byte[chunkSize]);
			}
		}

		private byte[] GetOrAddCurrentChunk()
		{
			byte[] chunk = GetCurrentChunk();

			if (chunk != null)
				return chunk;

			// Appends a single chunk. Write moves through chunk indexes one at a time, so each new
			// index is exactly one past the last existing chunk.
			AddChunks(1);
			return chunks[chunks.Count - 1];
		}

		/// <summary>
		/// Indicates wether the number is a power of two.
		/// </summary>
		/// <param name="number">Number.</param>
		/// <returns>Result.</returns>
		private bool IsPowerOfTwo(int number)
		{
			// Clears the lowest set bit, so the result is 0 only for powers of two: 1024 & 1023 is
			// 0, while 1536 & 1535 is 1024. Zero would also pass, which the constructor rules out
			// with its own check.
			return (number & (number - 1)) == 0;
		}

		/// <summary>
		/// Returns offset of actual position in actual chunk.
		/// </summary>
		/// <returns>Offset.</returns>
		private int GetCurrentOffset()
		{
			return GetOffset(position);
		}

		/// <summary>
		/// Computes offset of position in actual chunk.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <returns>Offset.</returns>
		private int GetOffset(long position)
		{
			// With chunkSize 1024, position 2050 maps to offset 2 in chunk 2 (see GetChunk).
			return Convert.ToInt32(position % chunkSize);
		}

		/// <summary>
		/// Gets actual chunk.
		/// </summary>
		/// <returns>Chunk.</returns>
		private byte[] GetCurrentChunk()
		{
			return GetChunk(position);
		}

		/// <summary>
		/// Returns chunk at the given position.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <returns>Chunk.</returns>
		private byte[] GetChunk(long position)
		{
			if (!HasChunks())
			{
				return null;
			}

			// Returns null for a position beyond the last chunk. Read treats that as the end of
			// data, and GetOrAddCurrentChunk treats it as a cue to append.
			long chunk = position / chunkSize;
			if (chunk >= chunks.Count)
			{
				return null;
			}

			return chunks[Convert.ToInt32(chunk)];
		}

		private bool HasChunks()
		{
			return chunks.Count > 0;
		}

		private bool IsValidRange(byte[] buffer, int offset, int count)
		{
			// Checks only that offset plus count fits inside the buffer; Read checks the signs of
			// offset and count before calling this.
			return buffer.Length >= (offset + count);
		}

		int idlow<byte>.Length
		{
			// Length is cast to int for this interface.
			get { return (int)Length; }
		}

		byte idlow<byte>.this[int index]
		{
			get { return GetByte(index); }
		}
		
		/// <summary>
		/// Stores the chunk list, chunk size and length under keys built from the prefix, for
		/// example "s.chunks" for prefix "s". The keys must match those read by the private
		/// constructor, and the position is not stored.
		/// </summary>
		public void cvdiy(apcku info, string prefix)
		{
			info.lfnhx(prefix + ".chunks", chunks);
			info.lfnhx(prefix + ".chunkSize", chunkSize);
			info.lfnhx(prefix + ".length", length);
		}

		public static SparseMemoryStream Deserialize(apcku info, string prefix)
		{
			return new SparseMemoryStream(info, prefix);
		}
		
		private SparseMemoryStream(apcku info, string prefix)
		{
			// Reads back the three keys written by cvdiy. The position keeps its default of 0, and
			// the chunk size is not rechecked against the public constructor's rules.
			chunks = (List<byte[]>)info.ifhjl(prefix + ".chunks", typeof(List<byte[]>));
			chunkSize = (int)info.ifhjl(prefix + ".chunkSize", typeof(int));
			length = (long)info.ifhjl(prefix + ".length", typeof(long));
		}
	}
}
