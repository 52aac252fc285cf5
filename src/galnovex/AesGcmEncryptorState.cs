/*
 * Encodes outbound packets with AES-GCM. The plaintext length field is authenticated as associated
 * data, the rest is encrypted in place, and a 16-byte tag follows. The nonce is the array passed
 * as key: its counter from byte 4 is written back and incremented for each packet, so the caller's
 * array changes.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Rebex security - NetworkCipherModifierState - AeadAes
	/// </summary>
	internal class AesGcmEncryptorState : EncryptorState
	{
		private readonly tkgch aead;

		private readonly int blockSize;

		private readonly byte[] nonce;

		private readonly byte[] associatedData;

		private long invocationCounter;

		[twiit]
		private twqcv<byte> nonceSpan;

		[twiit]
		private twqcv<byte> associatedDataSpan;

		public AesGcmEncryptorState(PacketCipherState state, tkgch aeadAesGcm, byte[] key, int? compressor)
			: base(state, null, compressor)
		{
			aead = aeadAesGcm;
			blockSize = Math.Max(16, 8);
			nonce = key;
			nonceSpan = (twqcv<byte>)key;
			invocationCounter = aqjgp.hxxzr(key, 4);
			associatedData = new byte[4];
			associatedDataSpan = (twqcv<byte>)associatedData;
		}

		public override int Encode(byte[] packet, int payloadLength, byte[] output)
		{
			payloadLength = WritePayload(packet, payloadLength, output, 0);
			int num = WritePadding(output, payloadLength);
			aqjgp.zutbe(nonce, 4, invocationCounter);
			invocationCounter++;
			Array.Copy(output, 0, associatedData, 0, 4);
			twqcv<byte> twqcv = new twqcv<byte>(output, 4, num);
			twqcv<byte> twqcv2 = new twqcv<byte>(output, twqcv.vczol + 4, 16);
			num = aead.isfjj(twqcv, twqcv, nonceSpan, twqcv2, associatedDataSpan);
			// The sequence number is not part of the nonce, but it still advances so that a
			// following state inherits the right count.
			IncrementSequenceNumber();
			return num + 4 + 16;
		}

		private int WritePadding(byte[] packet, int payloadLength)
		{
			// With block size 16 and the length field left out, payload 20 gives 32 with 11
			// padding.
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
			aead.Dispose();
			base.Release();
		}
	}
}
