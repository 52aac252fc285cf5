/*
 * Reads and writes Diffie-Hellman key blobs as DiffieHellmanParameters through static methods; the
 * instance conversions to and from PublicKeyInfo and PrivateKeyInfo throw NotSupportedException.
 * ParseKeyBlob reads a magic value and one length, then P, G, Y and optionally X, each of that
 * length. pbfzp goes the other way. It first brings G, X and Y to P's length with
 * NormalizeLengths, so that one length field describes them all.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class rzthv : pfxqi, hugxa, qukkg
	{
		private const string PrivateBlobExpectedMessage = "Expected BCRYPT_DH_KEYBLOB with private key.";

		private const string PublicBlobExpectedMessage = "Expected BCRYPT_DH_KEYBLOB with public key.";

		private const string InvalidParametersMessage = "Invalid Diffie-Hellman parameters.";

		public PrivateKeyInfo igbnd(byte[] keyBlob)
		{
			throw new NotSupportedException();
		}

		public byte[] ioshh(PrivateKeyInfo privateKeyInfo)
		{
			throw new NotSupportedException();
		}

		public PublicKeyInfo szmed(byte[] keyBlob)
		{
			throw new NotSupportedException();
		}

		public byte[] wcuao(PublicKeyInfo publicKeyInfo)
		{
			throw new NotSupportedException();
		}

		public static DiffieHellmanParameters uotbq(byte[] keyBlob)
		{
			return ParseKeyBlob(keyBlob, includePrivate: false);
		}

		public static DiffieHellmanParameters zjdhn(byte[] keyBlob)
		{
			return ParseKeyBlob(keyBlob, includePrivate: true);
		}

		/// <summary>
		/// Only Y is returned from a public blob.
		/// </summary>
		public static byte[] tqjkt(byte[] keyBlob)
		{
			return ParseKeyBlob(keyBlob, includePrivate: false).Y;
		}

		private static DiffieHellmanParameters ParseKeyBlob(byte[] keyBlob, bool includePrivate)
		{
			if (keyBlob == null)
			{
				throw new ArgumentNullException("keyBlob");
			}
			ddacc reader = new ddacc(keyBlob);
			uint magic = reader.ireep();
			// A private blob must carry the private magic and a public blob the public one;
			// neither mode accepts the other's blob.
			if (includePrivate && magic != 1448101956)
			{
				throw new CryptographicException(PrivateBlobExpectedMessage);
			}
			if (!includePrivate && magic != 1112557636)
			{
				throw new CryptographicException(PublicBlobExpectedMessage);
			}
			int length = (int)reader.ireep();
			byte[] prime = reader.lwyaf(length);
			byte[] generator = reader.lwyaf(length);
			byte[] publicValue = reader.lwyaf(length);
			// Each value passes through aqjgp.nsuqr after it is read and before it goes into the
			// parameters.
			prime = aqjgp.nsuqr(prime);
			generator = aqjgp.nsuqr(generator);
			publicValue = aqjgp.nsuqr(publicValue);
			DiffieHellmanParameters parameters = new DiffieHellmanParameters
			{
				P = prime,
				G = generator,
				Y = publicValue
			};
			if (includePrivate)
			{
				// X is read only for private blobs, and it comes after Y.
				byte[] privateValue = reader.lwyaf(length);
				privateValue = aqjgp.nsuqr(privateValue);
				parameters.X = privateValue;
			}
			return parameters;
		}

		public static byte[] pbfzp(DiffieHellmanParameters parameters, bool includePrivate, bool includePublic)
		{
			// With neither flag set, the blob carries only P and G and uses a third magic value
			// plus a leading size field.
			bool parametersOnly = !includePrivate && !includePublic;
			// The private form always carries Y before X.
			includePublic = includePublic || includePrivate;
			// P and G must be present in every mode, and Y only when it will be written.
			if ((includePublic && (parameters.Y == null || parameters.Y.Length == 0)) || parameters.G == null || parameters.P == null)
			{
				throw new CryptographicException(InvalidParametersMessage);
			}
			if (includePrivate && (parameters.X == null || parameters.X.Length == 0))
			{
				throw new CryptographicException(InvalidParametersMessage);
			}
			NormalizeLengths(ref parameters, includePrivate, includePublic);
			int length = parameters.P.Length;
			// The header struct depends on the mode, then P and G take length bytes each, as do Y
			// and X when written. For example, a 256-byte P with includePublic gives the header
			// plus 768.
			int size = parametersOnly ? Marshal.SizeOf<kfisz.oinmt>() : Marshal.SizeOf<kfisz.redif>();
			size += length + length;
			if (includePublic)
			{
				size += length;
			}
			if (includePrivate)
			{
				size += length;
			}
			byte[] blob = new byte[size];
			ddacc writer = new ddacc(blob);
			// The magic follows the richest content: private takes precedence over public, and
			// public over parameters only.
			int magic = includePrivate ? 1448101956 : (includePublic ? 1112557636 : 1297107012);
			if (parametersOnly)
			{
				// Only the parameters-only form starts with the total blob size, which is written
				// before the magic.
				writer.yuyrn(size);
			}
			writer.yuyrn(magic);
			writer.yuyrn((uint)length);
			writer.cbysd(parameters.P);
			writer.cbysd(parameters.G);
			if (includePublic)
			{
				writer.cbysd(parameters.Y);
			}
			if (includePrivate)
			{
				writer.cbysd(parameters.X);
			}
			return blob;
		}

		private static void NormalizeLengths(ref DiffieHellmanParameters parameters, bool includePrivate, bool includePublic)
		{
			// The length of P after nsuqr sets the target for every other value.
			parameters.P = aqjgp.nsuqr(parameters.P);
			int length = parameters.P.Length;
			// The two checks run in this order, so a value that ends up shorter than P after nsuqr
			// is then widened by kabbo to P's length.
			if (parameters.G.Length > length)
			{
				parameters.G = aqjgp.nsuqr(parameters.G);
			}
			if (parameters.G.Length < length)
			{
				parameters.G = aqjgp.kabbo(parameters.G, length);
			}
			if (includePrivate)
			{
				if (parameters.X.Length > length)
				{
					parameters.X = aqjgp.nsuqr(parameters.X);
				}
				if (parameters.X.Length < length)
				{
					parameters.X = aqjgp.kabbo(parameters.X, length);
				}
			}
			if (includePublic)
			{
				if (parameters.Y.Length > length)
				{
					parameters.Y = aqjgp.nsuqr(parameters.Y);
				}
				if (parameters.Y.Length < length)
				{
					parameters.Y = aqjgp.kabbo(parameters.Y, length);
				}
			}
		}
	}
}
