/*
 * Wraps a stream and keeps its own position by counting the bytes read and written. It records
 * where the data ended once a read returns nothing. For a non-seekable stream, that recorded end
 * lets the wrapper refuse reads past it and allow a forward Seek from the start. For a seekable
 * stream, a seek past Length leaves the inner stream at its end while reporting the requested
 * position. The inner stream is disposed with the wrapper only when lifetime control was given.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Rebex.TinyWebServer
{
	/// <summary>
	/// A stream wrapper that keeps track of the position and, once the end has been reached,
	/// the known length of the inner stream.
	/// </summary>
	class ByteCountingStream : DelegatingStream
	{
		/// <summary>
		/// Sentinel meaning the end of the stream has not been seen yet.
		/// </summary>
		private const int StreamPositionNotSupported = -1;

		private readonly Stream innerStream;

		private readonly bool innerStreamLifetimeControl;

		private long position;

		// length is kept for reading streams that don't support length,
		// because end of stream can be detected by failed read
		private long knownLength;

		public ByteCountingStream(Stream innerStream, bool innerStreamLifetimeControl)
		{
			if (innerStream == null)
				throw new ArgumentNullException("innerStream");

			this.innerStream = innerStream;

			// try to set initial position
			this.position = innerStream.CanSeek ? innerStream.Position : 0;

			// length is unknown until the end of the stream is reached
			this.knownLength = StreamPositionNotSupported;

			this.innerStreamLifetimeControl = innerStreamLifetimeControl;
		}

		public override bool CanRead { get { return innerStream.CanRead; } }

		public override bool CanSeek { get { return innerStream.CanSeek; } }

		public override bool CanWrite { get { return innerStream.CanWrite; } }

		public override long Length { get { return innerStream.Length; } }

		public override long Position
		{
			get { return position; }
			set
			{
				innerStream.Position = value;
				// Read back from the inner stream so position matches where the inner stream
				// actually ended up.
				position = innerStream.Position;
			}
		}

		internal Stream InnerStream
		{
			get { return this.innerStream; }
		}

		// read

		public override int ReadByte()
		{
			// Once position is past the recorded end, -1 is returned without reading the inner
			// stream.
			if (!IsValidSeek(position))
				return -1;

			// if read failed, stream must have ended
			int result = innerStream.ReadByte();
			if (result < 0)
			{
				knownLength = position;
				return result;
			}
			position++;
			return result;
		}

		// flush

		public override void Flush()
		{
			innerStream.Flush();
		}

		// seek

		public override long Seek(long offset, SeekOrigin origin)
		{
			if (!CanSeek)
			{
				// non-seekable stream may only be seeked from its beginning to or past its known length
				if (origin != SeekOrigin.Begin || knownLength == StreamPositionNotSupported || offset < knownLength)
					throw new NotSupportedException();

				position = offset;
				return position;
			}

			// seek inner stream to the requested position, or to its end if the position is not valid
			// then report the original requested position
			var seek = ComputeRealPosition(offset, origin);

			// Example: with Length 50, Seek(10, End) requests 60, which is not valid, so the inner
			// stream goes to its end while Position reports 60 and reads return 0.
			innerStream.Seek(seek.Item1, seek.Item2);

			position = seek.Item3;
			return position;
		}

		public override void SetLength(Int64 value)
		{
			// just pass the length down
			innerStream.SetLength(value);

			// The new length becomes the recorded end, so reads and seeks are checked against it.
			knownLength = value;
		}

		// read

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (!IsValidSeek(position))
				return 0;

			// if read failed, stream has just ended
			int result = innerStream.Read(buffer, offset, count);
			// A zero-byte result for a non-zero count is taken as the end, so knownLength becomes the current position.
			if (result <= 0 && count > 0)
			{
				knownLength = position;
			}
			else
			{
				position += result;
			}

			return result;
		}

		// write

		public override void Write(byte[] buffer, int offset, int count)
		{
			innerStream.Write(buffer, offset, count);

			position += count;
			// The recorded end grows only once it is known; an unknown length stays at -1.
			if (knownLength > -1 && position > knownLength)
			{
				knownLength = position;
			}
		}

		protected override void ReleaseManagedResources()
		{
			base.ReleaseManagedResources();

			// Without lifetime control the inner stream stays open and the caller keeps ownership
			// of it.
			if (innerStreamLifetimeControl)
				this.innerStream.Dispose();
		}

		[Conditional("DEBUG")]
		void IntegrityCheck()
		{
			if (!CanSeek)
				return;

			IsValidSeek(position);
		}

		// utility methods, processing

		bool IsValidSeek(long position)
		{
			// For a non-seekable stream with no recorded end, any position counts as valid.
			return CanSeek ? (position <= Length) : (knownLength == StreamPositionNotSupported || position <= knownLength);
		}

		// given a seek operation, moves the position within valid computed inner stream range
		Tuple<long, SeekOrigin, long> ComputeRealPosition(long offset, SeekOrigin origin)
		{
			long requested = ComputePosition(offset, origin);
			return IsValidSeek(requested) ? Tuple.Create(requested, SeekOrigin.Begin, requested) : Tuple.Create(0L, SeekOrigin.End, requested);
		}

		long ComputePosition(long offset, SeekOrigin origin)
		{
			// Starting from position makes SeekOrigin.Current relative to the tracked position,
			// not to the inner stream's position.
			var result = position;
			switch (origin)
			{
				case SeekOrigin.Begin:
					result = offset;
					break;
				case SeekOrigin.Current:
					result += offset;
					break;
				case SeekOrigin.End:
					result = Length + offset;
					break;
			}

			return result;
		}
	}
}
