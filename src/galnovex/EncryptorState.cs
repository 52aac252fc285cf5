/*
 * Base for outbound packet states. WritePayload places the payload, deflated or not, five bytes
 * into the packet area, which leaves room for the length and padding-length fields that each
 * subclass then writes. The decoding members throw because this state only sends, and the
 * compression setting carries over from a replaced encryptor.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal abstract class EncryptorState : MacCipherState
	{
		private readonly uqsxo compressor;

		private bool compressionActive;

		private bool headerWritten;

		public EncryptorState(PacketCipherState state, Rebex.Security.Cryptography.IHashTransform hash, int? compressor)
			: base(state, hash)
		{
			if (compressor.HasValue)
			{
				// Without a compressor value, EnableCompression does nothing and payloads are
				// copied as they are.
				this.compressor = new uqsxo(compressor.Value);
				EncryptorState previous = state as EncryptorState;
				if (previous != null)
				{
					compressionActive = previous.compressionActive;
				}
			}
		}

		public override int AdditionalLength
		{
			get
			{
				return 0;
			}
		}

		public override void EnableCompression()
		{
			if (compressor != null)
			{
				compressionActive = true;
			}
		}

		public override int DecodeLength(byte[] input, int offset, int length)
		{
			throw new NotSupportedException();
		}

		public override int DecodeBody(byte[] input, int offset, int length)
		{
			throw new NotSupportedException();
		}

		public override int Decode(ArraySegment<byte> cipherPacket, out byte[] plainPacket)
		{
			throw new NotSupportedException();
		}

		protected int WritePayload(byte[] payloadBuffer, int payloadSize, byte[] packetBuffer, int packetOffset)
		{
			if (compressionActive)
			{
				try
				{
					compressor.mpvxl(payloadBuffer, 0, payloadSize, uldfi.cexvg);
					if (!headerWritten)
					{
						// The first compressed packet of this state gets the two fixed bytes 120
						// and 156 before the compressed data, and the returned size includes them.
						packetBuffer[packetOffset + 5] = 120;
						packetBuffer[packetOffset + 6] = 156;
						payloadSize = compressor.znyna(packetBuffer, packetOffset + 7, packetBuffer.Length - 7 - packetOffset);
						payloadSize += 2;
						headerWritten = true;
					}
					else
					{
						payloadSize = compressor.znyna(packetBuffer, packetOffset + 5, packetBuffer.Length - 5 - packetOffset);
					}
					// Any other status means the output ran out of room. This exception is caught
					// below and wrapped again, so callers see CompressionError with this exception
					// as the inner one.
					if (compressor.owbnx != lpkhk.kpfjj)
					{
						throw new Rebex.Net.SshException(msxzs.trcrc, SshErrorMessages.CompressionError, new InvalidOperationException("Compressed block size too long."));
					}
					return payloadSize;
				}
				catch (Exception innerException)
				{
					throw new Rebex.Net.SshException(msxzs.trcrc, SshErrorMessages.CompressionError, innerException);
				}
			}
			Array.Copy(payloadBuffer, 0, packetBuffer, packetOffset + 5, payloadSize);
			return payloadSize;
		}
	}
}
