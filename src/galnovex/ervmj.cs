/*
 * Disposable contract that produces an hepbv from a key, byte data and a hash algorithm.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal interface ervmj : IDisposable
	{
		hepbv sqwji(qebve key, twqcv<byte> data, HashingAlgorithmId hashAlgorithm);
	}
}
