/*
 * A stream that passes every call to an inner stream. Disposing it disposes the inner stream too
 * unless leaveOpen was given, so a writer over it can be closed without closing the caller's
 * stream. wjjkj is the guard against use after disposal.
 */
using System;
using System.IO;

namespace galnovex
{
	internal class nnzrm : Stream
	{
		private readonly Stream stream;
		private readonly bool leaveOpen;
		private bool disposed;

		public nnzrm(Stream stream, bool leaveOpen)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			this.stream = stream;
			this.leaveOpen = leaveOpen;
		}

		public override bool CanRead { get { return stream.CanRead; } }

		public override bool CanSeek { get { return stream.CanSeek; } }

		public override bool CanWrite { get { return stream.CanWrite; } }

		public override long Length { get { return stream.Length; } }

		public override long Position
		{
			get { return stream.Position; }
			set { stream.Position = value; }
		}

		public override void Flush()
		{
			stream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return stream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return stream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			stream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			stream.Write(buffer, offset, count);
		}

		/// <summary>
		/// Throws ObjectDisposedException once the stream has been disposed.
		/// </summary>
		protected void wjjkj()
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().FullName);
		}

		protected override void Dispose(bool disposing)
		{
			disposed = true;
			try
			{
				if (disposing && !leaveOpen)
					stream.Dispose();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
