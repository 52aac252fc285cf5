/*
 * Represents the ClientHello handshake message of TLS up to 1.2: version, 32-byte random,
 * session ID, the offered cipher suites and compression methods, and the optional extensions
 * block.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	// RFC 5246 7.4.1.2.
	//
	// struct {
	// ProtocolVersion client_version;
	// Random random;
	// SessionID session_id;
	// CipherSuite cipher_suites<2..2^16-2>;
	// CompressionMethod compression_methods<1..2^8-1>;
	// select (extensions_present) {
	// case false: struct {};
	// case true: Extension extensions<0..2^16-1>;
	// };
	// } ClientHello;

	internal class ClientHelloMessage : TlsMessageWithExtensions
	{
		private readonly ushort version;

		private readonly byte[] random;

		private readonly byte[] sessionId;

		private readonly ushort[] cipherSuites;

		private readonly byte[] compressionMethods;

		/// <summary>
		/// Gets the client random.
		/// </summary>
		public byte[] texae => random;

		/// <summary>
		/// Gets the client version.
		/// </summary>
		public ushort Version => version;

		/// <summary>
		/// Gets the session ID the client asks to resume; empty for a new session.
		/// </summary>
		public byte[] qifwj => sessionId;

		/// <summary>
		/// Gets the offered cipher suites in the client's order of preference.
		/// </summary>
		public twqcv<ushort> wonuf() => new twqcv<ushort>(cipherSuites);

		public override int gzqss => 4 + 2 + 32 + 1 + sessionId.Length + 2 + cipherSuites.Length * 2 + 1 + compressionMethods.Length + ExtensionsSize;

		public override void irclw(byte[] buffer, int offset)
		{
			base.irclw(buffer, offset);
			offset = WriteHelloStart(buffer, offset + 4, version, random, sessionId);
			int count = cipherSuites.Length * 2;
			buffer[offset] = (byte)(count >> 8);
			buffer[offset + 1] = (byte)(count & 0xff);
			offset += 2;
			for (int j = 0; j < cipherSuites.Length; j++)
			{
				buffer[offset] = (byte)(cipherSuites[j] >> 8);
				buffer[offset + 1] = (byte)(cipherSuites[j] & 0xff);
				offset += 2;
			}
			buffer[offset] = (byte)compressionMethods.Length;
			Array.Copy(compressionMethods, 0, buffer, offset + 1, compressionMethods.Length);
			offset += 1 + compressionMethods.Length;
			WriteExtensions(buffer, offset);
		}

		/// <summary>
		/// Parses a message of length bytes, header included, that starts at offset.
		/// </summary>
		public ClientHelloMessage(byte[] data, int offset, int length) : base(nuqfi.cydwq)
		{
			int end = offset + length;
			int i = ReadHelloStart(data, offset + 4, end, 2, "ClientHello", out version, out random, out sessionId);

			// The suite list holds two-byte codes, at least one.
			int count = (data[i] << 8) | data[i + 1];
			i += 2;
			if (count == 0 || (count & 1) != 0 || end < i + count + 1)
				throw Invalid();

			cipherSuites = new ushort[count / 2];
			for (int j = 0; j < cipherSuites.Length; j++)
			{
				cipherSuites[j] = (ushort)((data[i] << 8) | data[i + 1]);
				i += 2;
			}

			// At least one compression method is offered.
			count = data[i];
			i++;
			if (count == 0 || end < i + count)
				throw Invalid();

			compressionMethods = new byte[count];
			Array.Copy(data, i, compressionMethods, 0, count);
			i += count;

			ReadExtensions(data, i, end, "ClientHello");
		}

		private static TlsException Invalid()
		{
			return new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "ClientHello"));
		}
	}
}
