/*
 * Builds the record encryptor for a TLS 1.3 cipher suite from the jpzyn write key, with the given
 * AEAD parameters or with the suite's own ones.
 */
using System;
using Rebex.Net.Tls13;

namespace galnovex
{
	internal interface qfapi : wrzyh, IDisposable
	{
		tdwls yomsw(StandardCipherSuite p0, jpzyn p1, nruyv p2);

		tdwls txxfm(StandardCipherSuite p0, jpzyn p1);

		qphye psoaf(StandardCipherSuite p0, jpzyn p1, nruyv p2);

		qphye catmu(StandardCipherSuite p0, jpzyn p1);
	}
}
