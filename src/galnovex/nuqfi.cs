/*
 * The handshake message types of TLS up to 1.2.
 */
namespace galnovex
{
	/// <summary>
	/// The values are not contiguous: 3 to 10 and 17 to 19 are unnamed. A cast from an untrusted
	/// byte can produce an undefined member, which Enum.IsDefined would reject.
	/// </summary>
	internal enum nuqfi : byte
	{
		hunrz = 0,
		cydwq = 1,
		wifmm = 2,
		mhtia = 11,
		zkqlr = 12,
		rpcaw = 13,
		lilxh = 14,
		kainb = 15,
		grnxj = 16,
		qwejh = 20,
	}
}
