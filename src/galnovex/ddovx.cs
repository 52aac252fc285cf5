/*
 * Checks a byte signature over input using a key and a hash algorithm, and produces bytes from
 * those same inputs.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal interface ddovx : IDisposable
	{
		bool lbbel(qebve key, adims input, twqcv<byte> signature, HashingAlgorithmId hashAlgorithm);

		twqcv<byte> qdrke(qebve key, adims input, HashingAlgorithmId hashAlgorithm);
	}
}
