/*
 * Lists ALPN protocol identifiers, the strings a TLS client and server exchange to agree on the
 * application protocol that runs over their connection.
 */
namespace galnovex
{
	internal static class ccpfo
	{
		public const string hoedb = "http/0.9";

		public const string xylcm = "http/1.0";

		public const string sxrrn = "http/1.1";

		public const string jxzzg = "spdy/1";

		public const string fkwxm = "spdy/2";

		public const string bppbq = "spdy/3";

		/// <summary>
		/// STUN identifiers, one for TURN relaying and one for NAT discovery.
		/// </summary>
		public const string wvrnb = "stun.turn";

		public const string ilwve = "stun.nat-discovery";

		/// <summary>
		/// h2 is HTTP/2 over TLS, while h2c is cleartext HTTP/2.
		/// </summary>
		public const string awkax = "h2";

		public const string ttfbi = "h2c";

		public const string ctxjt = "webrtc";

		public const string lfkcj = "c-webrtc";

		public const string nekxt = "ftp";

		public const string hfzaf = "imap";

		public const string odgzy = "pop3";

		public const string oahcl = "managesieve";

		public const string pqfpr = "coap";

		public const string rxoja = "xmpp-client";

		public const string yzaht = "xmpp-server";
	}
}
