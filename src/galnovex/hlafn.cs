/*
 * Disposable cipher contract with an input block size, methods that take a key and an IV, and one
 * buffer transform that returns an int.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal interface hlafn : IDisposable
	{
		int InputBlockSize { get; }

		void zapoo(byte[] key);

		void jlpeg(byte[] iv);

		int papbd(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);
	}
}
