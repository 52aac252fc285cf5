using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Finished verify data: computes it from a base key and a transcript hash, and checks the
	/// peer's value against it.
	/// </summary>
	internal interface zqplk : IDisposable
	{
		twqcv<byte> voops(qebve baseKey, adims transcriptHash, HashingAlgorithmId hashAlgorithm);

		bool kgovg(qebve baseKey, adims transcriptHash, twqcv<byte> serverVerifyData, HashingAlgorithmId hashAlgorithm);
	}
}
