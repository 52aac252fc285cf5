/*
 * Encodes outbound packets in encrypt-then-MAC form. The four-byte length stays in plaintext, the
 * rest of the packet is encrypted in place, and the MAC over the length and ciphertext follows it.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Rebex security - NetworkCipherModifierState - EtM
	/// </summary>
	internal class EtmEncryptorState : EncryptorState
	{
		private readonly ICryptoTransform transform;

		private readonly int blockSize;

		private readonly int macSize;

		public EtmEncryptorState(PacketCipherState state, Rebex.Security.Cryptography.IHashTransform hash, ICryptoTransform cryptoTransform, int? compressor)
			: base(state, hash, compressor)
		{
			transform = cryptoTransform;
			macSize = hash.HashSize / 8;
			blockSize = Math.Max(transform.InputBlockSize, 8);
		}

		public override int Encode(byte[] packet, int payloadLength, byte[] output)
		{
			payloadLength = WritePayload(packet, payloadLength, output, 0);
			int num = WritePadding(output, payloadLength);
			// Encryption must come before ComputeMac, because the MAC reads the ciphertext.
			transform.TransformBlock(output, 4, num, output, 4);
			ComputeMac(output, 0, 4 + num).CopyTo(output, 4 + num);
			return 4 + num + macSize;
		}

		private int WritePadding(byte[] packet, int payloadLength)
		{
			// The length field is left out of the alignment. With block size 16, payload 20 gives
			// 32 with 11 padding. Payload 15 gives 0 padding, which is raised to 16 for a total of
			// 32.
			int num = (payloadLength / blockSize + 1) * blockSize;
			int num2 = num - payloadLength - 1;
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
			aqjgp.yiski(packet, 0, num3);
			packet[4] = (byte)num2;
			nizzg.kckel(packet, payloadLength + 5, num2);
			return num;
		}

		public override void Release()
		{
			transform.Dispose();
			base.Release();
		}
	}
}
