/*
 * The compressor of SSH's zlib compression (RFC 4253, 6.2), over System.IO.Compression: one raw
 * deflate stream for the whole direction of a connection (the caller writes the two zlib header
 * bytes itself). mpvxl takes a packet's payload and, with a flush, ends it on a byte boundary so
 * that the peer can inflate all of it at once; znyna hands out the compressed bytes, and owbnx is
 * kpfjj once they have all been handed out.
 */
using System.IO;
using System.IO.Compression;

namespace galnovex
{
	internal class uqsxo
	{
		private readonly MemoryStream output = new MemoryStream();

		private readonly DeflateStream deflater;

		private int taken;

		private lpkhk status = lpkhk.kpfjj;

		public uqsxo(int level)
		{
			deflater = new DeflateStream(output, new ZLibCompressionOptions { CompressionLevel = level }, true);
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
			deflater.Write(buffer, offset, count);
			if (flush != uldfi.uihca)
			{
				// A sync flush: the data so far is complete on a byte boundary, with an empty
				// stored block after it.
				deflater.Flush();
			}
		}

		public int znyna(byte[] buffer, int offset, int count)
		{
			int available = (int)output.Length - taken;
			int length = available < count ? available : count;
			System.Array.Copy(output.GetBuffer(), taken, buffer, offset, length);
			taken += length;
			if (taken == output.Length)
			{
				output.SetLength(0);
				taken = 0;
				status = lpkhk.kpfjj;
			}
			else
			{
				status = lpkhk.dqzqj;
			}
			return length;
		}
	}
}
