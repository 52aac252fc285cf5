/*
 * The TLS 1.3 AEAD cipher suite table as one service: sizes per suite and the record encryptors
 * and decryptors for both write keys (jpzyn and nxawb).
 */
using System;

namespace galnovex
{
	internal interface fcllx : qfapi, abssx, ersez, ntscc, wrzyh, IDisposable
	{
	}
}
