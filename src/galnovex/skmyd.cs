using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	/// <summary>
	/// Reads and writes CNG RSA key blobs (BCRYPT_RSAKEY_BLOB). Private keys are read from the full
	/// private form, which carries every CRT value and D, and written in the plain private form,
	/// which carries the exponent, the modulus and the two primes only. All values are big-endian.
	/// </summary>
	internal class skmyd : pfxqi, hugxa, qukkg
	{
		private const int PublicMagic = 826364754;

		private const int PrivateMagic = 843141970;

		private const int FullPrivateMagic = 859919186;

		/// <summary>
		/// Magic, bit length and the lengths of the exponent, the modulus and the two primes.
		/// </summary>
		private const int HeaderSize = 24;

		private const string FullPrivateBlobExpectedMessage = "Expected BCRYPT_RSAKEY_BLOB with full private key.";

		private const string PublicBlobExpectedMessage = "Expected BCRYPT_RSAKEY_BLOB with public key.";

		private const string InvalidParametersMessage = "Invalid rsa parameters.";

		public PrivateKeyInfo igbnd(byte[] keyBlob)
		{
			if (keyBlob == null)
			{
				throw new ArgumentNullException("keyBlob");
			}
			ddacc reader = new ddacc(keyBlob);
			if (reader.ireep() != FullPrivateMagic)
			{
				throw new CryptographicException(FullPrivateBlobExpectedMessage);
			}
			reader.ireep();
			int exponentLength = (int)reader.ireep();
			int modulusLength = (int)reader.ireep();
			int prime1Length = (int)reader.ireep();
			int prime2Length = (int)reader.ireep();
			RSAParameters parameters = default(RSAParameters);
			parameters.Exponent = reader.lwyaf(exponentLength);
			parameters.Modulus = reader.lwyaf(modulusLength);
			parameters.P = reader.lwyaf(prime1Length);
			parameters.Q = reader.lwyaf(prime2Length);
			parameters.DP = reader.lwyaf(prime1Length);
			parameters.DQ = reader.lwyaf(prime2Length);
			parameters.InverseQ = reader.lwyaf(prime1Length);
			parameters.D = reader.lwyaf(modulusLength);
			return new PrivateKeyInfo(parameters);
		}

		public byte[] ioshh(PrivateKeyInfo privateKeyInfo)
		{
			if (privateKeyInfo == null)
			{
				throw new ArgumentNullException("privateKeyInfo");
			}
			RSAParameters parameters = privateKeyInfo.GetRSAParameters();
			if (parameters.P == null || parameters.Q == null)
			{
				throw new CryptographicException(InvalidParametersMessage);
			}
			return WriteKeyBlob(ref parameters, includePrivate: true);
		}

		public PublicKeyInfo szmed(byte[] keyBlob)
		{
			if (keyBlob == null)
			{
				throw new ArgumentNullException("keyBlob");
			}
			ddacc reader = new ddacc(keyBlob);
			if (reader.ireep() != PublicMagic)
			{
				throw new CryptographicException(PublicBlobExpectedMessage);
			}
			reader.ireep();
			int exponentLength = (int)reader.ireep();
			int modulusLength = (int)reader.ireep();
			reader.ireep();
			reader.ireep();
			RSAParameters parameters = default(RSAParameters);
			parameters.Exponent = reader.lwyaf(exponentLength);
			parameters.Modulus = reader.lwyaf(modulusLength);
			return new PublicKeyInfo(parameters);
		}

		public byte[] wcuao(PublicKeyInfo publicKeyInfo)
		{
			if (publicKeyInfo == null)
			{
				throw new ArgumentNullException("publicKeyInfo");
			}
			RSAParameters parameters = publicKeyInfo.GetRSAParameters();
			return WriteKeyBlob(ref parameters, includePrivate: false);
		}

		/// <summary>
		/// The modulus and the exponent are written without leading zero bytes, and the bit length
		/// is taken from the trimmed modulus. The private form adds the two primes, also trimmed.
		/// </summary>
		private static byte[] WriteKeyBlob(ref RSAParameters parameters, bool includePrivate)
		{
			guafd.nussa(ref parameters);
			byte[] modulus = aqjgp.nsuqr(parameters.Modulus);
			byte[] exponent = aqjgp.nsuqr(parameters.Exponent);
			byte[] prime1 = includePrivate ? aqjgp.nsuqr(parameters.P) : new byte[0];
			byte[] prime2 = includePrivate ? aqjgp.nsuqr(parameters.Q) : new byte[0];
			byte[] blob = new byte[HeaderSize + exponent.Length + modulus.Length + prime1.Length + prime2.Length];
			ddacc writer = new ddacc(blob);
			writer.yuyrn(includePrivate ? PrivateMagic : PublicMagic);
			writer.yuyrn((uint)GetBitLength(modulus));
			writer.yuyrn((uint)exponent.Length);
			writer.yuyrn((uint)modulus.Length);
			writer.yuyrn((uint)prime1.Length);
			writer.yuyrn((uint)prime2.Length);
			writer.cbysd(exponent);
			writer.cbysd(modulus);
			writer.cbysd(prime1);
			writer.cbysd(prime2);
			return blob;
		}

		private static int GetBitLength(byte[] value)
		{
			int bits = (value.Length - 1) * 8;
			for (int top = value[0]; top != 0; top >>= 1)
			{
				bits++;
			}
			return bits;
		}
	}
}
