/*
 * Builds a record nonce into p1 from the IV in p0 and the sequence number p2.
 */
using System.Runtime.CompilerServices;

namespace galnovex
{
	internal static class nemqc
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static void jbfnp(twqcv<byte> p0, twqcv<byte> p1, ulong p2)
		{
			byte[] source = p0.yqnzg;
			byte[] target = p1.yqnzg;
			// Example: for a 12-byte target and sequence 5, bytes 0–10 become 0 and byte 11
			// becomes 5; then the first vczol source bytes are XORed over the start.
			int offset = target.Length - 8;
			target[offset] = (byte)(p2 >> 56);
			target[offset + 1] = (byte)(p2 >> 48);
			target[offset + 2] = (byte)(p2 >> 40);
			target[offset + 3] = (byte)(p2 >> 32);
			target[offset + 4] = (byte)(p2 >> 24);
			target[offset + 5] = (byte)(p2 >> 16);
			target[offset + 6] = (byte)(p2 >> 8);
			target[offset + 7] = (byte)p2;
			for (int i = 0; i < offset; i++)
			{
				target[i] = 0;
			}
			for (int j = 0; j < p0.vczol; j++)
			{
				target[j] ^= source[j];
			}
		}
	}
}
