/*
 * Represents the ServerHello handshake message: version, 32-byte random, session ID, the chosen
 * cipher suite and compression method, and the optional extensions block.
 */
using Rebex.Net;

namespace galnovex
{
	// RFC 5246 7.4.1.3.
	//
	// struct {
	// ProtocolVersion server_version;
	// Random random;
	// SessionID session_id;
	// CipherSuite cipher_suite;
	// CompressionMethod compression_method;
	// select (extensions_present) {
	// case false: struct {};
	// case true: Extension extensions<0..2^16-1>;
	// };
	// } ServerHello;

	internal class ServerHelloMessage : TlsMessageWithExtensions
	{
		private readonly ushort version;

		private readonly byte[] random;

		private readonly byte[] sessionId;

		private readonly ushort cipherSuite;

		private readonly byte compressionMethod;

		public ushort Version => version;

		public byte[] Random => random;

		public byte[] SessionId => sessionId;

		public ushort CipherSuite => cipherSuite;

		public byte CompressionMethod => compressionMethod;

		public override int gzqss => 4 + 2 + 32 + 1 + sessionId.Length + 2 + 1 + ExtensionsSize;

		public override void irclw(byte[] buffer, int offset)
		{
			base.irclw(buffer, offset);
			offset = WriteHelloStart(buffer, offset + 4, version, random, sessionId);
			buffer[offset] = (byte)(cipherSuite >> 8);
			buffer[offset + 1] = (byte)(cipherSuite & 0xff);
			buffer[offset + 2] = compressionMethod;
			WriteExtensions(buffer, offset + 3);
		}

		/// <summary>
		/// Creates the message to send, with the extensions block (without its length), or null
		/// for none; no compression.
		/// </summary>
		public ServerHelloMessage(ushort version, byte[] random, byte[] sessionId, ushort cipherSuite, byte[] extensions) : base(nuqfi.wifmm)
		{
			this.version = version;
			this.random = random;
			this.sessionId = sessionId;
			this.cipherSuite = cipherSuite;
			qevqj = extensions;
		}

		/// <summary>
		/// Parses a message of length bytes, header included, that starts at offset.
		/// </summary>
		public ServerHelloMessage(byte[] data, int offset, int length) : base(nuqfi.wifmm)
		{
			int end = offset + length;
			int i = ReadHelloStart(data, offset + 4, end, 2 + 1, "ServerHello", out version, out random, out sessionId);
			cipherSuite = (ushort)((data[i] << 8) | data[i + 1]);
			compressionMethod = data[i + 2];
			i += 3;

			ReadExtensions(data, i, end, "ServerHello");
		}
	}
}
