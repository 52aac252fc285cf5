/*
 * Factory of TLS 1.3 connections: builds the handshake and application-data pipeline over a
 * lower-layer channel.
 */
namespace galnovex
{
	internal interface nvtqt : kxhcr
	{
		dxkoj gwtdu(kgcaa p0, int p1, lmfev p2, wjzls p3);
	}
}
