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
	}
}
