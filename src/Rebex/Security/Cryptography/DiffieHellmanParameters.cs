using System;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Holds the values of a finite-field Diffie-Hellman key: the prime P, the generator G, the
	/// public value Y and the private value X, each a big-endian unsigned integer.
	/// </summary>
	public struct DiffieHellmanParameters
	{
		/// <summary>The prime modulus.</summary>
		public byte[] P;

		/// <summary>The generator.</summary>
		public byte[] G;

		/// <summary>The public value.</summary>
		public byte[] Y;

		/// <summary>The private value.</summary>
		public byte[] X;
	}
}
