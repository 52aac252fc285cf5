/*
 * Declares four disposable factories keyed by a TLS 1.3 cipher suite. Two return ghkqq and two
 * return yguvg, and each pair comes in a form with an nruyv secret and a form without one.
 */
using System;
using Rebex.Net.Tls13;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal interface abssx : wrzyh, IDisposable
	{
		ghkqq vqmaf(StandardCipherSuite cipherSuite, jpzyn context, nruyv secret);

		ghkqq hxujc(StandardCipherSuite cipherSuite, jpzyn context);

		yguvg pckar(StandardCipherSuite cipherSuite, jpzyn context, nruyv secret);

		yguvg rpicr(StandardCipherSuite cipherSuite, jpzyn context);
	}
}
