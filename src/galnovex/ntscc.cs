/*
 * Builds the record decryptor for a TLS 1.3 cipher suite from the nxawb write key, with the given
 * AEAD parameters or with the suite's own ones.
 */
using System;
using Rebex.Net.Tls13;

namespace galnovex
{
	internal interface ntscc : wrzyh, IDisposable
	{
		dcyge joxur(StandardCipherSuite p0, nxawb p1, nruyv p2);

		dcyge xgvaj(StandardCipherSuite p0, nxawb p1);

		yguvg zafjy(StandardCipherSuite p0, nxawb p1, nruyv p2);

		yguvg fvneb(StandardCipherSuite p0, nxawb p1);
	}
}
