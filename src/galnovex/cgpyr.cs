/*
 * Disposable contract that derives a qebve key from a secret under the given derivation
 * parameters.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal interface cgpyr : IDisposable
	{
		qebve xmicx(twqcv<byte> secret, KeyDerivationParameters parameters);
	}
}
