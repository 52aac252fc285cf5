/*
 * Handles TLS ClientHello-received event arguments, and exposes a flag and an npfdn.
 */
using Rebex.Net;

namespace galnovex
{
	internal interface gwutq
	{
		bool tcgnv { get; }

		void dyjwq(TlsClientHelloReceivedEventArgs e);

		npfdn alrhr { get; }
	}
}
