/*
 * Represents the ServerKeyExchange handshake message: the server's ephemeral Diffie-Hellman
 * parameters (prime, generator and public value) or its named curve and EC point, followed by
 * the signature over them; from TLS 1.2 on the signature is led by its two-byte algorithm code.
 * The parameters are kept as received, since they are also what the signature covers.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	// RFC 5246 7.4.3, RFC 8422 5.4.
	//
	// struct {
	// select (KeyExchangeAlgorithm) {
	// case dhe_dss, dhe_rsa:
	// ServerDHParams params;
	// digitally-signed struct { ... } signed_params;
	// case ec_diffie_hellman:
	// ServerECDHParams params;
	// Signature signed_params;
	// };
	// } ServerKeyExchange;

	internal class ServerKeyExchangeMessage : TlsHandshakeMessage
	{
		private readonly byte[] keyParameters;

		/// <summary>
		/// The algorithm code as received (hash byte first), or null before TLS 1.2.
		/// </summary>
		private readonly byte[] algorithmCode;

		private readonly byte[] signature;

		/// <summary>
		/// The key exchange parameters as received, which the signature covers.
		/// </summary>
		public byte[] KeyParameters => keyParameters;

		public byte[] AlgorithmCode => algorithmCode;

		public byte[] Signature => signature;

		public override int gzqss => 4 + keyParameters.Length + (algorithmCode == null ? 0 : 2) + 2 + signature.Length;

		public override void irclw(byte[] buffer, int offset)
		{
			base.irclw(buffer, offset);
			offset += 4;
			Array.Copy(keyParameters, 0, buffer, offset, keyParameters.Length);
			offset += keyParameters.Length;
			if (algorithmCode != null)
			{
				buffer[offset] = algorithmCode[0];
				buffer[offset + 1] = algorithmCode[1];
				offset += 2;
			}
			buffer[offset] = (byte)((signature.Length >> 8) & 0xff);
			buffer[offset + 1] = (byte)(signature.Length & 0xff);
			Array.Copy(signature, 0, buffer, offset + 2, signature.Length);
		}

		/// <summary>
		/// Parses a message of length bytes, header included, that starts at offset. The cipher's
		/// key exchange tells how the parameters are laid out.
		/// </summary>
		public ServerKeyExchangeMessage(byte[] data, int offset, int length, TlsProtocol protocol, TlsCipher cipher) : base(nuqfi.zkqlr)
		{
			int end = offset + length;
			int start = offset + 4;
			int i = start;
			switch (cipher.KeyExchangeAlgorithm)
			{
				case TlsKeyExchangeAlgorithm.DHE:
					// dh_p, dh_g and dh_Ys, each with a two-byte length.
					for (int j = 0; j < 3; j++)
					{
						if (end < i + 2)
							throw Invalid();
						i += 2 + ((data[i] << 8) | data[i + 1]);
					}
					break;

				case TlsKeyExchangeAlgorithm.ECDHE:
					// Only named curves (curve type 3) are read: the curve type, the two-byte curve
					// and the point with a one-byte length.
					if (end < i + 4 || data[i] != 3)
						throw Invalid();
					i += 4 + data[i + 3];
					break;

				default:
					throw new TlsException(mdqmh.uempx, "Unexpected algorithm.");
			}
			if (end < i)
				throw Invalid();

			keyParameters = new byte[i - start];
			Array.Copy(data, start, keyParameters, 0, keyParameters.Length);

			ReadSignature(data, i, end, protocol, "ServerKeyExchange", out algorithmCode, out signature);
		}

		/// <summary>
		/// Creates the message to send: the key exchange parameters, the algorithm code (null
		/// before TLS 1.2) and the signature over the randoms and the parameters.
		/// </summary>
		public ServerKeyExchangeMessage(byte[] keyParameters, byte[] algorithmCode, byte[] signature) : base(nuqfi.zkqlr)
		{
			this.keyParameters = keyParameters;
			this.algorithmCode = algorithmCode;
			this.signature = signature;
		}

		private static TlsException Invalid()
		{
			return new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "ServerKeyExchange"));
		}
	}
}
