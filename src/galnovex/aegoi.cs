using System;

namespace galnovex
{
	/// <summary>
	/// Creates the TLS 1.3 handshake states: the first state of a client or a server, and each
	/// next or failed state.
	/// </summary>
	internal interface aegoi : IDisposable
	{
		jsmof bzmju(int id, lmfev log);

		jsmof ccngd(int id, lmfev log);

		jsmof latsi(int id, xctzq owner, lmfev log);

		jsmof bxohw(int id, xctzq owner, lmfev log);

		jsmof vpnpt(jsmof source, zfcqq settings);

		jsmof wnibj(jsmof source, zfcqq settings, xctzq owner);
	}
}
