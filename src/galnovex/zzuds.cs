using Rebex.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Reads asymmetric key algorithm names.
	/// </summary>
	internal static class zzuds
	{
		/// <summary>
		/// Parses a key algorithm name, an OID or the key's own name, into its algorithm and size
		/// in bits; returns false for a name it does not know.
		/// </summary>
		public static bool mkurf(string name, out AsymmetricKeyAlgorithmId algorithm, out int keySize)
		{
			switch (name)
			{
				case "1.3.101.112":
				case "ed25519-sha512":
					algorithm = AsymmetricKeyAlgorithmId.EdDsa;
					keySize = 256;
					return true;
				default:
					algorithm = default(AsymmetricKeyAlgorithmId);
					keySize = 0;
					return false;
			}
		}

		/// <summary>
		/// Reads a hash algorithm name (MD5, SHA1, SHA224, SHA256, SHA384 or SHA512, any case)
		/// into its id; any other name throws.
		/// </summary>
		public static HashingAlgorithmId qwjfl(string name)
		{
			switch (name == null ? null : name.ToUpperInvariant())
			{
				case "MD5":
					return HashingAlgorithmId.MD5;
				case "SHA1":
					return HashingAlgorithmId.SHA1;
				case "SHA224":
					return HashingAlgorithmId.SHA224;
				case "SHA256":
					return HashingAlgorithmId.SHA256;
				case "SHA384":
					return HashingAlgorithmId.SHA384;
				case "SHA512":
					return HashingAlgorithmId.SHA512;
				default:
					throw new System.NotSupportedException("Unsupported hash algorithm.");
			}
		}
	}
}
