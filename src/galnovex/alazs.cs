/*
 * Base64-encodes bytes written into it and writes the text to an inner stream as lines ending in
 * CR LF. Input is grouped into 57-byte blocks, and each block becomes one 76-character line. A
 * partial block waits in a buffer until more data completes it. Otherwise fchyg writes it as a
 * shorter final line and closes the inner stream.
 */
using System;
using System.IO;
using System.Text;
using Rebex;

namespace galnovex
{
	internal class alazs : uklkd
	{
		public static readonly byte[] bjdav = new byte[2] { 13, 10 };

		private const int MaxLineLength = 76;

		private readonly Stream innerStream;

		private readonly byte[] block;

		private int blockLength;

		public override bool CanRead
		{
			get
			{
				return false;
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
				return innerStream.CanWrite;
			}
		}

		public override long Length
		{
			get
			{
				return innerStream.Length;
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

		public alazs(Stream inner)
		{
			if (inner == null)
			{
				throw new ArgumentNullException(@"inner");
			}
			innerStream = inner;
			// 57 bytes encode to exactly 76 characters with no padding, so only the last line can
			// carry '='.
			block = new byte[57];
		}

		protected override void fchyg()
		{
			if (blockLength > 0)
			{
				FlushBlock();
			}
			innerStream.Close();
		}

		/// <summary>
		/// Only flushes the inner stream; a partial block stays buffered, since encoding it now
		/// would put padding mid-stream.
		/// </summary>
		public override void Flush()
		{
			innerStream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long v)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Example: with 50 bytes buffered, writing 100 copies 7 to finish that line, encodes 57
		/// straight from the caller's array, and buffers the last 36.
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (blockLength > 0)
			{
				int num = block.Length - blockLength;
				if (count < num)
				{
					num = count;
				}
				Array.Copy(buffer, offset, block, blockLength, num);
				blockLength += num;
				offset += num;
				count -= num;
				if (blockLength != block.Length)
				{
					return;
				}
				FlushBlock();
			}
			while (count >= block.Length)
			{
				WriteLine(buffer, offset, block.Length);
				offset += block.Length;
				count -= block.Length;
			}
			if (count > 0)
			{
				Array.Copy(buffer, offset, block, 0, count);
				blockLength = count;
			}
		}

		private void FlushBlock()
		{
			int num = blockLength;
			blockLength = 0;
			WriteLine(block, 0, num);
		}

		private void WriteLine(byte[] data, int offset, int count)
		{
			string s = Convert.ToBase64String(data, offset, count);
			byte[] bytes = EncodingTools.ASCII.GetBytes(s);
			innerStream.Write(bytes, 0, bytes.Length);
			innerStream.Write(bjdav, 0, bjdav.Length);
		}
	}
}
