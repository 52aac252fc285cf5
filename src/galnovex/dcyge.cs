/*
 * Disposable combination of locra and qjoce that also accepts an etncd value.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal interface dcyge : locra, qjoce, IDisposable
	{
		void zzwjv(etncd value);
	}
}
