/*
 * The key byte of a TLS 1.2 signature and hash algorithm pair.
 */
namespace galnovex
{
	internal enum tzcbz : int
	{
		pxxaw = 0,
		tqdrk = 1,
		aewbc = 2,
		fjkiv = 3,
	}
}
