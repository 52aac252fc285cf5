using System;
using System.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// A TLS 1.3 pre-shared key session ticket, identified by the hash of its opaque ticket bytes.
	/// </summary>
	internal sealed class TlsPskSessionTicket
	{
		private readonly byte[] _ticket;
		private readonly string _hash;

		/// <summary>
		/// Creates a ticket from the opaque bytes sent by the server.
		/// </summary>
		public TlsPskSessionTicket(byte[] ticket)
		{
			if (ticket == null)
				throw new ArgumentNullException("ticket");
			if (ticket.Length == 0)
				throw new ArgumentException("Session ticket is empty.", "ticket");

			_ticket = (byte[])ticket.Clone();
			_hash = Convert.ToBase64String(SHA256.HashData(_ticket)).TrimEnd('=');
		}

		/// <summary>
		/// Gets the trimmed Base64 SHA-256 hash of the ticket bytes, used as the session key.
		/// </summary>
		public string Hash
		{
			get { return _hash; }
		}
	}
}
