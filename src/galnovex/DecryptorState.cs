/*
 * Base for inbound packet states that pulls the payload out of a decrypted packet and can also
 * inflate it. Every call writes its result into one growing buffer and returns that buffer, so a
 * caller must finish with the array before the next packet arrives. Decompression is off until
 * EnableCompression is called, and on rekey it takes over the previous state's setting.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal abstract class DecryptorState : MacCipherState
	{
		private readonly kikme decompressor;

		private bool compressionActive;

		private byte[] buffer;

		private bool headerSkipped;

		public DecryptorState(PacketCipherState state, Rebex.Security.Cryptography.IHashTransform hash, bool useCompression)
			: base(state, hash)
		{
			buffer = new byte[0];
			if (useCompression)
			{
				decompressor = new kikme();
				DecryptorState previous = state as DecryptorState;
				if (previous != null)
				{
					compressionActive = previous.compressionActive;
				}
			}
		}

		public override void EnableCompression()
		{
			if (decompressor != null)
			{
				compressionActive = true;
			}
		}

		protected int ReadPayload(ArraySegment<byte> cipherTextPacket, out byte[] plainTextPacket, int paddedPayloadLength)
		{
			if (!compressionActive)
			{
				if (buffer.Length < paddedPayloadLength)
				{
					// Rounds up to a multiple of 4096 with at least 4096 bytes spare. For example,
					// 100 gives (8291 & -4096) = 8192.
					buffer = new byte[paddedPayloadLength + 8191 & -4096];
				}
				Array.Copy(cipherTextPacket.Array, cipherTextPacket.Offset + 5, buffer, 0, paddedPayloadLength);
				plainTextPacket = buffer;
				return paddedPayloadLength;
			}
			int num;
			try
			{
				if (!headerSkipped)
				{
					// The first compressed packet of this state starts with two fixed bytes that
					// the decompressor must not see. They are skipped once, which matches the two
					// bytes the encoder writes.
					decompressor.mpvxl(cipherTextPacket.Array, cipherTextPacket.Offset + 7, paddedPayloadLength - 2, uldfi.uihca);
					headerSkipped = true;
				}
				else
				{
					decompressor.mpvxl(cipherTextPacket.Array, cipherTextPacket.Offset + 5, paddedPayloadLength, uldfi.uihca);
				}
				num = 0;
				while (true)
				{
					num += decompressor.znyna(buffer, num, buffer.Length - num);
					if (decompressor.owbnx == lpkhk.kpfjj)
					{
						break;
					}
					// The buffer grows only when output has filled it exactly, and the bytes
					// already produced are kept.
					if (num == buffer.Length)
					{
						byte[] sourceArray = buffer;
						buffer = new byte[num + 8191 & -4096];
						Array.Copy(sourceArray, 0, buffer, 0, num);
					}
				}
			}
			catch (Exception innerException)
			{
				throw new Rebex.Net.SshException(msxzs.dziag, SshErrorMessages.DecompressionError, innerException);
			}
			plainTextPacket = buffer;
			return num;
		}

		public override int Encode(byte[] packet, int payloadLength, byte[] output)
		{
			throw new NotSupportedException();
		}
	}
}
