/*
 * Represents the CertificateVerify handshake message: from TLS 1.2 on, the two-byte signature
 * algorithm code, then the signature with a two-byte length; before TLS 1.2, the signature
 * alone.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	// RFC 5246 7.4.8.
	//
	// struct {
	// digitally-signed struct {
	// opaque handshake_messages[handshake_messages_length];
	// }
	// } CertificateVerify;

	internal class CertificateVerifyMessage : TlsHandshakeMessage
	{
		/// <summary>
		/// The algorithm code as received (hash byte first), or null before TLS 1.2, when the
		/// message carries no code.
		/// </summary>
		private readonly byte[] algorithmCode;

		private readonly byte[] signature;

		public byte[] AlgorithmCode => algorithmCode;

		public byte[] Signature => signature;

		public override int gzqss => 4 + (algorithmCode == null ? 0 : 2) + 2 + signature.Length;

		public override void irclw(byte[] buffer, int offset)
		{
			base.irclw(buffer, offset);
			offset += 4;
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
		/// Parses a message of length bytes, header included, that starts at offset. An unknown
		/// algorithm code throws, as gqobv does.
		/// </summary>
		public CertificateVerifyMessage(byte[] data, int offset, int length, TlsProtocol protocol) : base(nuqfi.kainb)
		{
			ReadSignature(data, offset + 4, offset + length, protocol, "CertificateVerify", out algorithmCode, out signature);
		}

		/// <summary>
		/// Creates the message to send: the algorithm code (null before TLS 1.2) and the signature.
		/// </summary>
		public CertificateVerifyMessage(byte[] algorithmCode, byte[] signature) : base(nuqfi.kainb)
		{
			this.algorithmCode = algorithmCode;
			this.signature = signature;
		}
	}
}
