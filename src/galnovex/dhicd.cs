/*
 * Turns an ekxze value into a byte sequence.
 */
using Rebex.Net;

namespace galnovex
{
	internal interface dhicd
	{
		twqcv<byte> rkwzg(ekxze value);
	}
}
