/*
 * Represents the Finished handshake message: the four-byte header followed by the verify data
 * (12 bytes in TLS, 36 in SSL 3.0), which is the whole body.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal class FinishedMessage : TlsHandshakeMessage
	{
		private readonly byte[] verifyData;

		public byte[] VerifyData => verifyData;

		public override int gzqss => 4 + verifyData.Length;

		public override void irclw(byte[] buffer, int offset)
		{
			base.irclw(buffer, offset);
			Array.Copy(verifyData, 0, buffer, offset + 4, verifyData.Length);
		}

		/// <summary>
		/// Parses a message of length bytes, header included, that starts at offset.
		/// </summary>
		public FinishedMessage(byte[] data, int offset, int length) : base(nuqfi.qwejh)
		{
			if (length < 4)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "Finished"));

			verifyData = new byte[length - 4];
			Array.Copy(data, offset + 4, verifyData, 0, verifyData.Length);
		}

		/// <summary>
		/// Creates the message to send with the given verify data.
		/// </summary>
		public FinishedMessage(byte[] verifyData) : base(nuqfi.qwejh)
		{
			this.verifyData = verifyData;
		}
	}
}
