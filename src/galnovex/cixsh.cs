/*
 * Holds bytes written at its end and taken from its front: Write appends, ssuii copies a range
 * out, eeugz drops bytes from the front and pmteg empties it. The PRF expanders keep their
 * surplus output here between GetBytes calls.
 */
using System;

namespace galnovex
{
	internal class cixsh
	{
		private byte[] buffer = new byte[64];

		private int length;

		public int Length
		{
			get
			{
				return length;
			}
		}

		public void Write(byte[] data, int offset, int count)
		{
			if (length + count > buffer.Length)
			{
				byte[] larger = new byte[Math.Max(buffer.Length * 2, length + count)];
				Array.Copy(buffer, 0, larger, 0, length);
				buffer = larger;
			}
			Array.Copy(data, offset, buffer, length, count);
			length += count;
		}

		public byte[] ssuii(int offset, int count)
		{
			if (offset < 0 || count < 0 || offset + count > length)
				throw new ArgumentOutOfRangeException("count");

			byte[] result = new byte[count];
			Array.Copy(buffer, offset, result, 0, count);
			return result;
		}

		public void eeugz(int count)
		{
			if (count < 0 || count > length)
				throw new ArgumentOutOfRangeException("count");

			// The bytes left are moved to the front and the freed tail is cleared, so key
			// material taken out does not stay behind in the buffer.
			Array.Copy(buffer, count, buffer, 0, length - count);
			Array.Clear(buffer, length - count, count);
			length -= count;
		}

		public void pmteg()
		{
			Array.Clear(buffer, 0, length);
			length = 0;
		}
	}
}
