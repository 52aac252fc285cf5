namespace galnovex
{
	/// <summary>
	/// Represents SSL/TLS Hello Request message.
	/// </summary>
	internal class HelloRequestMessage : TlsHandshakeMessage
	{
		/// <summary>
		/// Always 4 (no body).
		/// </summary>
		public override int gzqss => 4;

		/// <summary>
		/// Converts the value of a <see cref="HelloRequestMessage"/> instance to its equivalent buffer representation.
		/// </summary>
		/// <param name="buffer">An array of bytes to return encoded Handshake header as.</param>
		/// <param name="offset">An array element to start the encoding at.</param>
		public override void irclw(byte[] buffer, int offset)
		{
			// Only the 4-byte header is written, because there are no body bytes to add.
			base.irclw(buffer, offset);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HelloRequestMessage"/> class.
		/// </summary>
		/// <param name="data">An array of bytes to decode TLS message from.</param>
		/// <param name="offset">An array element to start the decoding at.</param>
		/// <param name="length">A number of message bytes in the buffer.</param>
		public HelloRequestMessage(byte[] data, int offset, int length) : base(nuqfi.hunrz)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HelloRequestMessage"/> class.
		/// </summary>
		public HelloRequestMessage() : base(nuqfi.hunrz)
		{
		}
	}
}
