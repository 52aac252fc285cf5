/*
 * The sizes a TLS 1.3 AEAD cipher suite table answers per suite: key size in bits, nonce (IV),
 * tag and block sizes in bytes, whether a suite is supported, and the supported suites.
 */
using System;
using Rebex.Net.Tls13;

namespace galnovex
{
	internal interface wrzyh : IDisposable
	{
		etggo odpph(StandardCipherSuite p0);

		bool psced(StandardCipherSuite p0);

		jamgf vumkc(StandardCipherSuite p0);

		jwnpb vfkpa(StandardCipherSuite p0);

		hfpud wreiy(StandardCipherSuite p0);

		twqcv<StandardCipherSuite> cexyy();
	}
}
