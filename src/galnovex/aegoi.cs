using System;

namespace galnovex
{
	/// <summary>
	/// Creates buffered stream wrappers; the overloads with an owner tie the new instance to that
	/// owner.
	/// </summary>
	internal interface aegoi : IDisposable
	{
		jsmof bzmju(int capacity, lmfev bufferManager);

		jsmof ccngd(int capacity, lmfev bufferManager);

		jsmof latsi(int capacity, xctzq owner, lmfev bufferManager);

		jsmof bxohw(int capacity, xctzq owner, lmfev bufferManager);

		jsmof vpnpt(jsmof source, zfcqq settings);

		jsmof wnibj(jsmof source, zfcqq settings, xctzq owner);
	}
}
