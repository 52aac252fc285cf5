/*
 * Returns the hash size of a hashing algorithm as a koluc, by calling ifgmo on its Algorithm
 * identifier, and throws on null.
 */
using System;
using galnovex;
using Rebex.Security.Cryptography;

namespace Rebex.Net.Tls13
{
	static class HashingAlgorithmValidatorExtensions
	{
		public static koluc HashSize(this HashingAlgorithm hashingAlgorithm)
		{
			if (hashingAlgorithm == null)
			{
				throw new ArgumentNullException(nameof(hashingAlgorithm));
			}

			return hashingAlgorithm.Algorithm.ifgmo();
		}
	}
}
