/*
 * Converts DSA keys between PrivateKeyInfo/PublicKeyInfo and the DSA key blob layout with a
 * 20-byte seed, Q and X. Both directions share one field order: magic, key length, counter, seed,
 * Q, P, G, Y and, for private keys, X. ReadKeyBlob reads back exactly the fields that WriteKeyBlob
 * writes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class mhzpo : pfxqi, hugxa, qukkg
	{
		private const int SeedLength = 20;

		private const int SubprimeLength = 20;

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
			// Validation runs before any size is computed, because the size uses the P and G
			// lengths.
			mdscp.birdg(ref parameters, includePrivate);
			if (includePrivate)
			{
				mdscp.vmoxq(ref parameters);
			}
			int headerSize = Marshal.SizeOf<kfisz.jpsqg>();
			int primeAndGeneratorLength = parameters.P.Length + parameters.G.Length;
			int keyLength = parameters.P.Length;
			// The header and P, G and Y; the private form adds 20 bytes for X.
			int totalSize = headerSize + primeAndGeneratorLength + keyLength;
			if (includePrivate)
			{
				// Reserving 20 bytes for X matches the 20 bytes that ReadKeyBlob reads back for
				// it.
				totalSize += 20;
			}
			byte[] blob = new byte[totalSize];
			ddacc writer = new ddacc(blob);
			int magic = includePrivate ? 1448104772 : 1112560452;
			writer.yuyrn(magic);
			writer.yuyrn((uint)parameters.P.Length);
			// Without a positive counter and a seed, 24 bytes of 255 fill the places of the 4-byte
			// counter and the 20-byte seed, which keeps later fields at the same offsets.
			if (parameters.Counter <= 0 || parameters.Seed == null)
			{
				writer.bhjqm(byte.MaxValue, 24);
			}
			else
			{
				writer.yuyrn((uint)parameters.Counter);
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
			// P, G and Y all use this single length; for example, it is 128 for a 1024-bit P.
			int length = (int)reader.ireep();
			int counter = (int)reader.ireep();
			// In this layout the seed, Q and X are always read as 20 bytes each.
			byte[] seed = reader.lwyaf(20);
			byte[] q = reader.lwyaf(20);
			byte[] p = reader.lwyaf(length);
			byte[] g = reader.lwyaf(length);
			byte[] y = reader.lwyaf(length);
			// X is read only in private mode, so a public blob is not read past Y.
			byte[] x = includePrivate ? reader.lwyaf(20) : null;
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
