/*
 * Parallels abssx for nxawb contexts: four factories keyed by a TLS 1.3 cipher suite that yield
 * lfcdq or qphye, each with and without an nruyv secret.
 */
using System;
using Rebex.Net.Tls13;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal interface ersez : wrzyh, IDisposable
	{
		lfcdq naray(StandardCipherSuite cipherSuite, nxawb context, nruyv secret);

		lfcdq aupum(StandardCipherSuite cipherSuite, nxawb context);

		qphye nthdc(StandardCipherSuite cipherSuite, nxawb context, nruyv secret);

		qphye dxkwr(StandardCipherSuite cipherSuite, nxawb context);
	}
}
