/*
 * Represents the ClientKeyExchange handshake message. Its body depends on the key exchange (an
 * RSA-encrypted pre-master secret with a two-byte length, a Diffie-Hellman value with a two-byte
 * length, or an EC point with a one-byte length), so the body is kept as received and read by
 * the key exchange that knows its layout.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	// RFC 5246 7.4.7.
	//
	// struct {
	// select (KeyExchangeAlgorithm) {
	// case rsa: EncryptedPreMasterSecret;
	// case dhe_dss, dhe_rsa, dh_anon: ClientDiffieHellmanPublic;
	// } exchange_keys;
	// } ClientKeyExchange;

	internal class ClientKeyExchangeMessage : TlsHandshakeMessage
	{
		private readonly byte[] body;

		/// <summary>
		/// The body as received or to be sent, laid out by the key exchange.
		/// </summary>
		public byte[] Body => body;

		public override int gzqss => 4 + body.Length;

		public override void irclw(byte[] buffer, int offset)
		{
			base.irclw(buffer, offset);
			Array.Copy(body, 0, buffer, offset + 4, body.Length);
		}

		/// <summary>
		/// Parses a message of length bytes, header included, that starts at offset.
		/// </summary>
		public ClientKeyExchangeMessage(byte[] data, int offset, int length) : base(nuqfi.grnxj)
		{
			if (length < 4)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "ClientKeyExchange"));

			body = new byte[length - 4];
			Array.Copy(data, offset + 4, body, 0, body.Length);
		}

		/// <summary>
		/// Creates the message to send with the given body.
		/// </summary>
		public ClientKeyExchangeMessage(byte[] body) : base(nuqfi.grnxj)
		{
			this.body = body;
		}
	}
}
