/*
 * Extends yuvyt with read-only swaka, idujr and lyncd values, a flag, bytes and a list of lygyn.
 */
using System.Collections.Generic;

namespace galnovex
{
	internal interface fvbxk : yuvyt
	{
		swaka qheoq { get; }

		idujr eizpm { get; }

		lyncd llpci { get; }

		bool ryzjm { get; }

		twqcv<byte> lruox { get; }

		List<lygyn> fglpa { get; }
	}
}
