/*
 * Shared checks for DSA key blobs: the magic-number test at the start of a blob, and null checks
 * on DSAParameters before writing.
 */
using System.Security.Cryptography;

namespace galnovex
{
	internal static class mdscp
	{
		public const byte rxlrq = byte.MaxValue;

		public const string qbihl = "Invalid dsa parameters.";

		public const int tuwof = 20;

		private const string PrivateBlobExpectedMessage = "Expected BCRYPT_DSAKEY_BLOB with private key.";

		private const string PublicBlobExpectedMessage = "Expected BCRYPT_DSAKEY_BLOB with public key.";

		public static void kcuoz(ddacc reader, bool includePrivate)
		{
			// The magic is the first uint of the blob, and this read advances the reader, so the
			// caller continues from the next field.
			uint magic = reader.ireep();
			// Two magic values pass for each mode, one for each blob layout written elsewhere in
			// this namespace. The layout that follows is therefore decided by the caller, not by
			// this check.
			if (includePrivate && magic != 1448104772 && magic != 844517444)
			{
				throw new CryptographicException(PrivateBlobExpectedMessage);
			}
			if (!includePrivate && magic != 1112560452 && magic != 843206724)
			{
				throw new CryptographicException(PublicBlobExpectedMessage);
			}
		}

		public static void vmoxq(ref DSAParameters parameters)
		{
			// Only the presence of X is checked, not its length.
			if (parameters.X == null)
			{
				throw new CryptographicException("Invalid dsa parameters.");
			}
		}

		/// <summary>
		/// Y is checked only for a public blob; private blobs are written from
		/// PrivateKeyInfo.sxqdl, which always computes Y from X.
		/// </summary>
		public static void birdg(ref DSAParameters parameters, bool includePrivate)
		{
			if (parameters.P == null || parameters.Q == null || parameters.G == null || (parameters.Y == null && !includePrivate))
			{
				throw new CryptographicException("Invalid dsa parameters.");
			}
		}
	}
}
