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
		/// Returns the SSH name of an ECDSA key (ecdsa-sha2-nistp256, -nistp384 or -nistp521) from
		/// the named curve in its algorithm identifier; other curves throw.
		/// </summary>
		public static string dhakx(Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier algorithm)
		{
			byte[] curve = Rebex.Security.Cryptography.Pkcs.PublicKeyInfo.GetAlgorithmParameters(algorithm);
			switch (curve == null ? null : ObjectIdentifier.Parse(curve).Value)
			{
				case "1.2.840.10045.3.1.7":
					return Rebex.Internal.SshAlgorithmNames.EcdsaSha2Nistp256;
				case "1.3.132.0.34":
					return Rebex.Internal.SshAlgorithmNames.EcdsaSha2Nistp384;
				case "1.3.132.0.35":
					return Rebex.Internal.SshAlgorithmNames.EcdsaSha2Nistp521;
				default:
					throw new System.Security.Cryptography.CryptographicException("Unsupported elliptic curve.");
			}
		}

		/// <summary>
		/// Returns the OID of the named curve of an SSH ECDSA key name (ecdsa-sha2-nistp256,
		/// -nistp384 or -nistp521); other names throw.
		/// </summary>
		public static string kkggs(string name)
		{
			switch (name)
			{
				case Rebex.Internal.SshAlgorithmNames.EcdsaSha2Nistp256:
					return "1.2.840.10045.3.1.7";
				case Rebex.Internal.SshAlgorithmNames.EcdsaSha2Nistp384:
					return "1.3.132.0.34";
				case Rebex.Internal.SshAlgorithmNames.EcdsaSha2Nistp521:
					return "1.3.132.0.35";
				default:
					throw new System.Security.Cryptography.CryptographicException("Unsupported elliptic curve.");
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
