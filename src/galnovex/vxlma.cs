/*
 * Derives keys in two HMAC stages. kxaqp keys an HMAC with the salt and hashes the input key
 * material into a key wrapped in epfek. kbcdz keys an HMAC with that key and chains blocks over
 * info and a one-byte counter until the requested length is filled, with jqrso capping that
 * length. dxlvx and entfv wrap the input material and the output, and each constructor rejects
 * material whose uvgli flag is set.
 */
using System;
using Rebex.Security.Cryptography;
namespace galnovex
{
	internal static class vxlma
	{
		public static epfek kxaqp(twqcv<byte> salt, dxlvx ikm, int hashSizeInBytes, HashingAlgorithmId algorithmId)
		{
			if (hashSizeInBytes <= 0)
			{
				throw new ArgumentOutOfRangeException("hashSizeInBytes");
			}
			if (ikm.skmfi.uvgli)
			{
				throw new ArgumentException("ikm");
			}
			bool saltMissing = salt.uvgli;
			epfek result;
			using (HashingAlgorithm hashingAlgorithm = new HashingAlgorithm(algorithmId))
			{
				// When salt.uvgli is set, a buffer of hashSizeInBytes bytes from
				// qbjsu<byte>.lsrtl.drslp becomes the HMAC key instead, and that buffer is handed
				// back through ktqav after hashing. A supplied salt is used as is and is never
				// handed back.
				twqcv<byte> value = saltMissing ? eyczm.ruzyn<byte>(qbjsu<byte>.lsrtl.drslp(hashSizeInBytes), 0, hashSizeInBytes) : salt;
				hashingAlgorithm.KeyMode = HashingAlgorithmKeyMode.HMAC;
				hashingAlgorithm.SetKey(value.ladlc());
				byte[] array = hashingAlgorithm.ComputeHash(ikm.skmfi.ladlc());
				if (saltMissing)
				{
					qbjsu<byte>.lsrtl.ktqav(value.yqnzg, false);
				}
				result = new epfek(array);
			}
			return result;
		}
		public static entfv kbcdz(epfek prk, twqcv<byte> info, int hashSize, int requiredOutputLength, HashingAlgorithmId algorithmId)
		{
			twqcv<byte> segment = prk.rkfyo;
			if (segment.uvgli)
			{
				throw new ArgumentException("key");
			}
			if (requiredOutputLength <= 0)
			{
				throw new ArgumentOutOfRangeException("requiredOutputLength");
			}
			if (hashSize <= 0)
			{
				throw new ArgumentOutOfRangeException("hashSize");
			}
			segment = prk.rkfyo;
			if (segment.Length < hashSize)
			{
				throw new ArgumentException("key");
			}
			// When info.uvgli is set, the ngigk.xvued buffer is read from offset 0 instead, while
			// the length still comes from info.vczol.
			segment = (info.uvgli ? ngigk.xvued : info);
			byte[] infoBuffer = segment.yqnzg;
			int infoOffset = info.uvgli ? 0 : info.yuhze;
			int infoLength = info.vczol;
			// The block length comes from the algorithm; hashSize is only checked against the key
			// length. Reading .Value throws if eenrp returns no value.
			int? digestSize = HashingAlgorithm.eenrp(algorithmId);
			int digestLength = digestSize.Value;
			int maxOutputLength = vxlma.jqrso(digestLength);
			if (requiredOutputLength > maxOutputLength)
			{
				throw new ArgumentOutOfRangeException("requiredOutputLength");
			}
			byte[] output = new byte[requiredOutputLength];
			byte[] previous = ngigk.xvued;
			int written = 0;
			using (HashingAlgorithm hashingAlgorithm = new HashingAlgorithm(algorithmId))
			{
				hashingAlgorithm.KeyMode = HashingAlgorithmKeyMode.HMAC;
				segment = prk.rkfyo;
				hashingAlgorithm.SetKey(segment.ladlc());
				using (IHashTransform hashTransform = hashingAlgorithm.CreateTransform())
				{
					// Each block is the HMAC of the previous block, info and the counter, with
					// ngigk.xvued as the first previous value, and a trimmed copy of each block
					// goes into output. For a 32-byte digest and 70 requested bytes, counters 1, 2
					// and 3 copy 32, 32 and 6 bytes. The 255-block cap checked above keeps
					// (byte)counter from wrapping.
					for (int counter = 1; written < requiredOutputLength; counter++)
					{
						hashTransform.Reset();
						hashTransform.Process(previous, 0, previous.Length);
						hashTransform.Process(infoBuffer, infoOffset, infoLength);
						hashTransform.Process(new byte[]
						{
							(byte)counter
						}, 0, 1);
						previous = hashTransform.GetHash();
						int count = Math.Min(digestLength, requiredOutputLength - written);
						Array.Copy(previous, 0, output, written, count);
						written += count;
					}
				}
			}
			return new entfv(output);
		}
		public static int jqrso(int hashLength)
		{
			// Allows at most one block per counter value from 1 to 255; a 32-byte digest gives a
			// cap of 8160 bytes.
			return 255 * hashLength;
		}
	}
	/// <summary>
	/// ijfgf is true only for values built through the constructor, so default(dxlvx) reports
	/// false. Equality and hashing compare skmfi alone.
	/// </summary>
	internal struct dxlvx : IEquatable<dxlvx>
	{
		[twiit]
		private bool hasValue;
		[twiit]
		private twqcv<byte> keyMaterial;
		public dxlvx(twqcv<byte> key)
		{
			this = default(dxlvx);
			if (key.uvgli)
			{
				throw new ArgumentNullException("key");
			}
			this.keyMaterial = key;
			this.hasValue = true;
		}
		public bool ijfgf
		{
			get
			{
				return this.hasValue;
			}
		}
		public twqcv<byte> skmfi
		{
			get
			{
				return this.keyMaterial;
			}
		}
		public bool Equals(dxlvx other)
		{
			return this.skmfi.Equals(other.skmfi);
		}
		public override bool Equals(object obj)
		{
			return obj != null && obj is dxlvx && this.Equals((dxlvx)obj);
		}
		public override int GetHashCode()
		{
			return this.skmfi.GetHashCode();
		}
		public static implicit operator twqcv<byte>(dxlvx ikm)
		{
			return ikm.skmfi;
		}
	}
	/// <summary>
	/// Follows the same construction and equality rules as dxlvx, but has no flag recording that
	/// the constructor ran.
	/// </summary>
	internal struct entfv : IEquatable<entfv>
	{
		[twiit]
		private twqcv<byte> material;
		public entfv(twqcv<byte> key)
		{
			this = default(entfv);
			if (key.uvgli)
			{
				throw new ArgumentNullException("key");
			}
			this.material = key;
		}
		public twqcv<byte> hknxu
		{
			get
			{
				return this.material;
			}
		}
		public bool Equals(entfv other)
		{
			return this.hknxu.Equals(other.hknxu);
		}
		public override bool Equals(object obj)
		{
			return obj != null && obj is entfv && this.Equals((entfv)obj);
		}
		public override int GetHashCode()
		{
			return this.hknxu.GetHashCode();
		}
		public static implicit operator twqcv<byte>(entfv ikm)
		{
			return ikm.hknxu;
		}
	}
}
