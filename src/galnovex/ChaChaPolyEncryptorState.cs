/*
 * Encodes outbound packets with ChaCha20 and Poly1305. The length field is encrypted with the
 * header key, the body with the main key, and a 16-byte tag over both follows. Both ciphers use
 * the sequence number as the nonce, so the number is incremented before anything is encrypted.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Rebex security - NetworkCipherModifierState - "chacha20-poly1305@openssh.com" cipher
	/// </summary>
	internal class ChaChaPolyEncryptorState : EncryptorState
	{
		private readonly byte[] headerKey;

		private readonly byte[] mainKey;

		private readonly byte[] nonce;

		private readonly byte[] polyKey;

		private onszn poly1305;

		private wrgvs headerCipher;

		private wrgvs mainCipher;

		public ChaChaPolyEncryptorState(PacketCipherState state, byte[] key, int? compressor)
			: base(state, null, compressor)
		{
			headerKey = new byte[32];
			mainKey = new byte[32];
			// The upper half of the 64-byte key becomes the header key, and the lower half becomes
			// the main key.
			Array.Copy(key, 32, headerKey, 0, 32);
			Array.Copy(key, 0, mainKey, 0, 32);
			nonce = new byte[12];
			polyKey = new byte[32];
			headerCipher = wrgvs.qgfbp(headerKey, nonce, 0, ctrar.zthhi);
			mainCipher = wrgvs.qgfbp(mainKey, nonce, 0, ctrar.zthhi);
			poly1305 = onszn.ktgut();
		}

		public override int Encode(byte[] packet, int payloadLength, byte[] output)
		{
			payloadLength = WritePayload(packet, payloadLength, output, 0);
			// Makes 1 + payload + padding a multiple of 8. For example, payload 20 gives padding
			// 3, which is raised to 11 for a total of 32.
			int num = (payloadLength | 7) - payloadLength;
			if (num < 4)
			{
				num += 8;
			}
			IncrementSequenceNumber();
			aqjgp.zutbe(nonce, 4, SequenceNumber);
			aqjgp.yiski(output, 0, payloadLength + num + 1);
			headerCipher.xknhx(nonce, 0);
			headerCipher.cssmt(output, 0, 4, output, 0);
			mainCipher.xknhx(nonce, 0);
			Array.Clear(polyKey, 0, polyKey.Length);
			// After the nonce is set, the first 32 bytes the main cipher produces over zeros
			// become the one-time Poly1305 key.
			mainCipher.cssmt(polyKey, 0, 32, polyKey, 0);
			output[4] = (byte)num;
			nizzg.kckel(output, payloadLength + 5, num);
			payloadLength += num + 1;
			mainCipher.cssmt(output, 4, payloadLength, output, 4);
			poly1305.ivfkt((twqcv<byte>)polyKey);
			poly1305.Process(output, 0, payloadLength + 4);
			poly1305.qqtuh(eyczm.zzpnt<byte>(output, payloadLength + 4, 16));
			return payloadLength + 4 + 16;
		}

		public override void Release()
		{
			if (headerCipher != null)
			{
				headerCipher.Dispose();
			}
			if (mainCipher != null)
			{
				mainCipher.Dispose();
			}
			if (poly1305 != null)
			{
				((IDisposable)poly1305).Dispose();
			}
			base.Release();
		}
	}
}
