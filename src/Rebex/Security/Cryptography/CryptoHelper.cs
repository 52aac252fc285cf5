using System;
using System.Security.Cryptography;
using System.Threading;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Shared helpers for the cryptographic classes: random numbers, argument checks and facts about
	/// the platform's cryptography.
	/// </summary>
	internal static class CryptoHelper
	{
		private static int generation;

		/// <summary>
		/// Gets whether only FIPS-approved algorithms may be used.
		/// </summary>
		public static bool UseFipsAlgorithmsOnly
		{
			get { return CryptoConfig.AllowOnlyFipsAlgorithms; }
		}

		/// <summary>
		/// Gets whether Windows CNG (bcrypt/ncrypt) is there to be used; elsewhere the managed and
		/// framework routes are taken.
		/// </summary>
		public static bool dhlso
		{
			get { return OperatingSystem.IsWindows(); }
		}

		/// <summary>
		/// Tells whether the set of available algorithms changed since the given generation; if so,
		/// stores the current generation in it and returns true.
		/// </summary>
		public static bool yvtvi(ref int knownGeneration)
		{
			int current = Volatile.Read(ref generation);
			if (knownGeneration == current)
				return false;
			knownGeneration = current;
			return true;
		}

		/// <summary>
		/// Creates a cryptographically strong random number generator.
		/// </summary>
		public static RandomNumberGenerator CreateRandomNumberGenerator()
		{
			return RandomNumberGenerator.Create();
		}

		/// <summary>
		/// Returns the given number of cryptographically strong random bytes.
		/// </summary>
		public static byte[] GetRandomBytes(int count)
		{
			return RandomNumberGenerator.GetBytes(count);
		}

		/// <summary>
		/// Returns the given number of random bytes for a new private key.
		/// </summary>
		public static byte[] dqkjz(int count)
		{
			return RandomNumberGenerator.GetBytes(count);
		}

		/// <summary>
		/// Makes the exception thrown for malformed cryptographic data.
		/// </summary>
		public static Exception nxoax(string message)
		{
			return new CryptographicException(message);
		}

		/// <summary>
		/// Compares two byte arrays in time that does not depend on where they differ.
		/// </summary>
		public static bool FixedTimeEquals(byte[] left, byte[] right)
		{
			if (left == null || right == null || left.Length != right.Length)
				return false;
			return CryptographicOperations.FixedTimeEquals(left, right);
		}

		/// <summary>
		/// Checks the key and IV of a block cipher: a null key takes a new random key of the current
		/// size, a null IV a zero IV (or none in ECB); a key of no legal size and an IV that is not
		/// one block long are refused.
		/// </summary>
		public static void CheckCBCKeyIVPaddingAndArguments(ref byte[] key, ref byte[] iv, int keySize, int blockSize, CipherMode mode, KeySizes[] legalKeySizes)
		{
			if (key == null)
				key = GetRandomBytes(keySize >> 3);

			bool legal = false;
			int bits = key.Length * 8;
			foreach (KeySizes sizes in legalKeySizes)
			{
				for (int size = sizes.MinSize; size <= sizes.MaxSize; size += Math.Max(sizes.SkipSize, 1))
				{
					if (size == bits)
					{
						legal = true;
						break;
					}
				}
			}
			if (!legal)
				throw new CryptographicException("Specified key is not a valid size for this algorithm.");

			if (mode == CipherMode.ECB)
				return;
			if (mode != CipherMode.CBC)
				throw new CryptographicException("Specified cipher mode is not valid for this algorithm.");

			if (iv == null)
				iv = new byte[blockSize >> 3];
			else if (iv.Length != blockSize >> 3)
				throw new CryptographicException("Specified initialization vector (IV) does not match the block size for this algorithm.");
		}
	}
}
