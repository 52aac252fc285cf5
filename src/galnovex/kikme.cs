/*
 * The decompressor of SSH's zlib compression (RFC 4253, 6.2), over System.IO.Compression: one raw
 * deflate stream for the whole direction of a connection (the caller skips the two zlib header
 * bytes). mpvxl takes a packet's compressed payload; znyna hands out the inflated bytes, and owbnx
 * is kpfjj once all that the input holds has been handed out (otherwise the output was full).
 */
using System;
using System.IO;
using System.IO.Compression;

namespace galnovex
{
	internal class kikme
	{
		private readonly InputStream input = new InputStream();

		private readonly DeflateStream inflater;

		private lpkhk status = lpkhk.kpfjj;

		public kikme()
		{
			inflater = new DeflateStream(input, CompressionMode.Decompress, true);
		}

		public lpkhk owbnx
		{
			get
			{
				return status;
			}
		}

		public void mpvxl(byte[] buffer, int offset, int count, uldfi flush)
		{
			input.Add(buffer, offset, count);
		}

		public int znyna(byte[] buffer, int offset, int count)
		{
			int total = 0;
			while (total < count)
			{
				int read = inflater.Read(buffer, offset + total, count - total);
				if (read == 0)
				{
					status = lpkhk.kpfjj;
					return total;
				}
				total += read;
			}
			status = lpkhk.dqzqj;
			return total;
		}

		/// <summary>
		/// The compressed bytes given to mpvxl and not yet read by the inflater; a read with nothing
		/// left returns 0, and the inflater reads on when more is added.
		/// </summary>
		private sealed class InputStream : Stream
		{
			private byte[] data = new byte[0];

			private int position;

			private int length;

			public void Add(byte[] buffer, int offset, int count)
			{
				if (position == length)
				{
					position = 0;
					length = 0;
				}
				if (length + count > data.Length)
				{
					byte[] grown = new byte[Math.Max(length - position + count, data.Length * 2)];
					Array.Copy(data, position, grown, 0, length - position);
					length -= position;
					position = 0;
					data = grown;
				}
				Array.Copy(buffer, offset, data, length, count);
				length += count;
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				int available = length - position;
				int n = available < count ? available : count;
				Array.Copy(data, position, buffer, offset, n);
				position += n;
				return n;
			}

			public override bool CanRead
			{
				get { return true; }
			}

			public override bool CanSeek
			{
				get { return false; }
			}

			public override bool CanWrite
			{
				get { return false; }
			}

			public override long Length
			{
				get { throw new NotSupportedException(); }
			}

			public override long Position
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public override void Flush()
			{
			}

			public override long Seek(long offset, SeekOrigin origin)
			{
				throw new NotSupportedException();
			}

			public override void SetLength(long value)
			{
				throw new NotSupportedException();
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				throw new NotSupportedException();
			}
		}
	}
}
