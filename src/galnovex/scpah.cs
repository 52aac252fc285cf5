/*
 * Where a TLS alert comes from: sekip (none given), jyrzc (raised here and sent to the peer) or
 * rqppc (received from the peer).
 */
namespace galnovex
{
	internal enum scpah : int
	{
		sekip = 0,
		jyrzc = 1,
		rqppc = 2,
	}
}
