/*
 * Converts DSA keys between PrivateKeyInfo/PublicKeyInfo and the DSA key blob layout whose header
 * records a hash algorithm and the seed and Q lengths. WriteKeyBlob writes magic, P length, hash
 * algorithm, a constant 1, seed length, Q length, counter, seed, Q, P, G, Y and, for private keys,
 * X. ReadKeyBlob reads the same order and skips the hash-algorithm and constant fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class wyhxr : pfxqi, hugxa, qukkg
	{
		public PrivateKeyInfo igbnd(byte[] keyBlob)
		{
			return new PrivateKeyInfo(ReadKeyBlob(keyBlob, includePrivate: true));
		}

		public byte[] ioshh(PrivateKeyInfo privateKeyInfo)
		{
			if (privateKeyInfo == null)
			{
				throw new ArgumentNullException("privateKeyInfo");
			}
			DSAParameters parameters = privateKeyInfo.sxqdl();
			return WriteKeyBlob(ref parameters, includePrivate: true);
		}

		public PublicKeyInfo szmed(byte[] keyBlob)
		{
			return new PublicKeyInfo(ReadKeyBlob(keyBlob, includePrivate: false));
		}

		public byte[] wcuao(PublicKeyInfo publicKeyInfo)
		{
			if (publicKeyInfo == null)
			{
				throw new ArgumentNullException("publicKeyInfo");
			}
			DSAParameters parameters = publicKeyInfo.GetDSAParameters();
			return WriteKeyBlob(ref parameters, includePrivate: false);
		}

		private byte[] WriteKeyBlob(ref DSAParameters parameters, bool includePrivate)
		{
			mdscp.birdg(ref parameters, includePrivate);
			if (includePrivate)
			{
				mdscp.vmoxq(ref parameters);
			}
			int qLength = parameters.Q.Length;
			int keyLength = parameters.P.Length;
			// The seed slot is the seed's own length when a seed and a positive counter exist, and
			// Q's length otherwise; Y takes P's length. For example, a 256-byte P and a 32-byte Q
			// with no seed give the header plus 32+32+256+256+256.
			int totalSize = Marshal.SizeOf<kfisz.vfmve>() + ((parameters.Seed != null && parameters.Counter > 0) ? parameters.Seed.Length : qLength) + qLength + parameters.P.Length + parameters.G.Length + keyLength;
			if (includePrivate)
			{
				totalSize += parameters.X.Length;
			}
			byte[] blob = new byte[totalSize];
			ddacc writer = new ddacc(blob);
			int magic = includePrivate ? 844517444 : 843206724;
			writer.yuyrn(magic);
			writer.yuyrn((uint)parameters.P.Length);
			// Q's byte length picks the hash algorithm, so Q must be 20, 32 or 64 bytes or tfbfv
			// throws.
			kfisz.mxnzh hashAlgorithm = lremk.tfbfv(qLength);
			writer.yuyrn((int)hashAlgorithm);
			writer.yuyrn(1);
			// With no usable seed, both length fields hold Q's length, and qLength + 4 bytes of
			// 255 fill the counter and seed slots; a 32-byte Q writes 36 such bytes.
			if (parameters.Counter <= 0 || parameters.Seed == null)
			{
				writer.yuyrn((uint)qLength);
				writer.yuyrn((uint)qLength);
				writer.bhjqm(255, qLength + 4);
			}
			else
			{
				writer.hgher(parameters.Seed.Length);
				writer.yuyrn((uint)qLength);
				// The counter is written by hand with its most significant byte first, unlike the
				// uint fields before it; ReadKeyBlob reads it back with kraab.
				writer.cbysd(new byte[] { (byte)(parameters.Counter >> 24), (byte)(parameters.Counter >> 16), (byte)(parameters.Counter >> 8), (byte)parameters.Counter });
				writer.cbysd(parameters.Seed);
			}
			writer.cbysd(parameters.Q);
			writer.cbysd(parameters.P);
			writer.cbysd(parameters.G);
			if (includePrivate)
			{
				writer.cbysd(parameters.Y);
				writer.cbysd(parameters.X);
			}
			else
			{
				writer.cbysd(parameters.Y);
			}
			return blob;
		}

		private DSAParameters ReadKeyBlob(byte[] keyBlob, bool includePrivate)
		{
			if (keyBlob == null)
			{
				throw new ArgumentNullException("keyBlob");
			}
			DSAParameters result = default(DSAParameters);
			ddacc reader = new ddacc(keyBlob);
			mdscp.kcuoz(reader, includePrivate);
			int length = (int)reader.ireep();
			// These two reads skip the hash algorithm and the constant 1 that are written after
			// the key length.
			reader.ireep();
			reader.ireep();
			int seedLength = (int)reader.ireep();
			int qLength = (int)reader.ireep();
			int counter = (int)reader.kraab();
			byte[] seed = reader.lwyaf(seedLength);
			byte[] q = reader.lwyaf(qLength);
			byte[] p = reader.lwyaf(length);
			byte[] g = reader.lwyaf(length);
			byte[] y = reader.lwyaf(length);
			// X is read with the same length as Q.
			byte[] x = includePrivate ? reader.lwyaf(qLength) : null;
			result.Counter = counter;
			result.Seed = seed;
			result.P = p;
			result.Q = q;
			result.G = g;
			result.Y = y;
			if (includePrivate)
			{
				result.X = x;
			}
			return result;
		}
	}
}
