/*
 * Holds settable rhmoy-wrapped rdywt and TlsCipher values, a zqoqt collection and a current zqoqt,
 * a string, bytes, an int and a nullable int. It also offers two boolean checks.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal interface fbflw
	{
		rhmoy<rdywt> hkphi { get; set; }

		rhmoy<TlsCipher> ynnit { get; set; }

		ziuqi<zqoqt> nugpi { get; }

		zqoqt oubef { get; set; }

		bool ulmjq { get; }

		string wrhjd { get; set; }

		twqcv<byte> olkfy { get; set; }

		int jmvbh { get; set; }

		Nullable<int> obdcl { get; set; }

		bool bcdwl();

		bool pcgge();
	}
}
