/*
 * Stream reading helper: rzlrj fills the whole range of the buffer from the stream, adding each
 * read's byte count to the caller's counter, and throws when the stream ends first.
 */
using System.IO;

namespace galnovex
{
	internal static class gbfoh
	{
		public static void rzlrj(Stream stream, byte[] buffer, int offset, int count, ref long total)
		{
			while (count > 0)
			{
				int n = stream.Read(buffer, offset, count);
				if (n <= 0)
					throw new EndOfStreamException();
				offset += n;
				count -= n;
				total += n;
			}
		}
	}
}
