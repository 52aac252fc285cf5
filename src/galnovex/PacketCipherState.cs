/*
 * Defines one direction's packet transform. The virtual hooks do nothing by default, and
 * subclasses supply the sequence number, the decode steps, Encode and AdditionalLength. Inbound
 * states reject Encode, and outbound states reject the decode calls.
 */
using System;

namespace galnovex
{
	internal abstract class PacketCipherState
	{
		public virtual void Release()
		{
		}

		public virtual void EnableCompression()
		{
		}

		public virtual void ResetSequenceNumber()
		{
		}

		public virtual void EnableIgnorePackets()
		{
		}

		public abstract int SequenceNumber
		{
			get;
		}

		public abstract int DecodeLength(byte[] input, int offset, int length);

		public abstract int DecodeBody(byte[] input, int offset, int length);

		public abstract int Decode(ArraySegment<byte> cipherPacket, out byte[] plainPacket);

		public abstract int Encode(byte[] packet, int payloadLength, byte[] output);

		public abstract int AdditionalLength
		{
			get;
		}
	}
}
