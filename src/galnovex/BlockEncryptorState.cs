/*
 * Encodes outbound packets for a block cipher, with the MAC computed over the plaintext. Each
 * packet is laid out as length, padding-length, payload and padding, then MACed and encrypted in
 * place, with the MAC left unencrypted after it. In CBC mode, once EnableIgnorePackets has been
 * called, an ignore message is also placed in front of every real packet in the same output.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal class BlockEncryptorState : EncryptorState
	{
		private readonly ICryptoTransform transform;

		private readonly int blockSize;

		private readonly int macSize;

		private readonly byte[] ignorePacket;

		private bool sendIgnorePackets;

		public BlockEncryptorState(PacketCipherState state, Rebex.Security.Cryptography.IHashTransform hash, ICryptoTransform cryptoTransform, CipherMode cipherMode, int? compressor)
			: base(state, hash, compressor)
		{
			if (cipherMode == CipherMode.CBC)
			{
				// A five-byte payload made of message number 2 (SSH_MSG_IGNORE) followed by four
				// zeros, which form an empty string.
				ignorePacket = new byte[5];
				ignorePacket[0] = 2;
			}
			transform = cryptoTransform;
			macSize = hash.HashSize / 8;
			blockSize = Math.Max(transform.InputBlockSize, 8);
		}

		public override void EnableIgnorePackets()
		{
			sendIgnorePackets = true;
		}

		public override int Encode(byte[] packet, int payloadLength, byte[] output)
		{
			int num = 0;
			if (ignorePacket != null && sendIgnorePackets)
			{
				num = EncodePacket(ignorePacket, 5, output, num);
			}
			return EncodePacket(packet, payloadLength, output, num);
		}

		private int EncodePacket(byte[] packet, int payloadLength, byte[] output, int additionalBytes)
		{
			payloadLength = WritePayload(packet, payloadLength, output, additionalBytes);
			int num = WritePadding(output, additionalBytes, payloadLength);
			// The MAC must be computed before encryption because it covers the plaintext.
			// TransformBlock then encrypts only the num packet bytes, not the MAC.
			ComputeMac(output, additionalBytes, num).CopyTo(output, additionalBytes + num);
			transform.TransformBlock(output, additionalBytes, num, output, additionalBytes);
			return additionalBytes + num + macSize;
		}

		private int WritePadding(byte[] packet, int offset, int payloadLength)
		{
			// Rounds the length field, padding-length byte and payload up to a whole number of
			// blocks. For example, with block size 16 and payload 11, the result is 16 with 0
			// padding. That is below the minimum of 4, so it becomes 32 with 16 padding.
			int num = ((payloadLength + 5 - 1) / blockSize + 1) * blockSize;
			int num2 = num - payloadLength - 5;
			if (num2 < 4)
			{
				num += blockSize;
				num2 += blockSize;
			}
			int num3 = payloadLength + num2 + 1;
			if (num3 > 16777215)
			{
				throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Attempt to send a packet that is too long - {0} bytes.", num3));
			}
			aqjgp.yiski(packet, offset, num3);
			packet[offset + 4] = (byte)num2;
			nizzg.kckel(packet, offset + payloadLength + 5, num2);
			return num;
		}

		public override void Release()
		{
			transform.Dispose();
			base.Release();
		}
	}
}
