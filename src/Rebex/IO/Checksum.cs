/*
 * Holds a hash result together with the algorithm that produced it, compares and orders such
 * values, and prints the bytes as cached hex text. The static Compute methods hash a source in
 * blocks. ComputeBlocks splits the requested length into blocks, ComputeHash reads each block
 * through a read delegate in pieces of up to 64 KB, and the per-block hashes are returned alone or
 * concatenated. Compute adapts a zezth source and ComputeFromStream adapts a Stream to the same
 * delegate pair.
 */
using System;
using System.Runtime.Remoting;
using Rebex.Security.Cryptography;
using System.IO;
using System.Security.Policy;
using galnovex;

namespace Rebex.IO
{
	/// <summary>
	/// <code>Checksum</code> represents a result of a hash function (for file checksumming).
	/// </summary>
	/// <remarks>
	/// <code>Checksum</code> is a result of a hash function. It consists of an algorithm and a byte array.
	/// </remarks>
	internal struct Checksum : IComparable
	{
		private readonly ChecksumAlgorithm algorithmId;
		private readonly byte[] data;
		/// <summary>
		/// Filled lazily by ToString. Because this is a struct, the cached text stays only in the
		/// copy on which ToString ran.
		/// </summary>
		private string hexString;

		/// <summary>
		/// Gets a hash function algorithm.
		/// </summary>
		/// <value>
		/// Type: <see cref="ChecksumAlgorithm"/>.
		/// Current hash function algorithm.
		/// </value>
		public ChecksumAlgorithm Algorithm { get { return algorithmId; } }

		/// <summary>
		/// Gets a copy of Checksum as a byte array.
		/// </summary>
		/// <returns>A byte array.</returns>
		public byte[] GetBytes()
		{
			// Returns a clone so callers cannot change the bytes that ordering, equality and
			// hashing depend on.
			return (byte[])data.Clone();
		}

		/// <summary>
		/// Gets a legacy string representation of the checksum.
		/// </summary>
		/// <value> A string. </value>
		/// <see cref="ToString"/>
		/// <see cref="GetBytes"/>
		/// <remarks>
		/// <para>
		/// Checksums are equal if they have the same <see cref="Algorithm"/> and an identical array of bytes.
		/// </para>
		/// <para>
		/// The <code>Value</code> property returns a string representation of the binary checksum value, in the same format as ToString does, for backward compatibility.
		/// </para>
		/// </remarks>
		public string Value { get { return ToString(); } }

		/// <summary>
		/// Creates a new instance of the <see cref="Checksum"/> structure with the value
		///  that is specified.
		/// </summary>
		/// <param name="algorithm">The checksum algorithm. </param>
		/// <param name="checksum">An array containing a checksum. </param>
		/// <see cref="Checksum"/>
		public Checksum(ChecksumAlgorithm algorithm, byte[] checksum)
		{
			galnovex.zzuds.bxlsf(algorithm, "algorithm");
			algorithmId = algorithm;
			data = checksum;
			hexString = null;
		}
		
		internal Checksum(byte[] checksum)
		{
			// Leaves the algorithm at its default value and skips the zzuds.bxlsf call made by the
			// public constructor.
			algorithmId = default(ChecksumAlgorithm);
			data = checksum;
			hexString = null;
		}
		
		/// <summary>
		/// Performs an implicit conversion from a <see cref="Checksum"/> structure into its legacy string representation.
		/// </summary>
		/// <param name="checksum"> <see cref="Checksum"/> object.</param>
		/// <returns>The value of this <see cref="Checksum"/> object as a <see cref="String"/>. </returns>
		/// <seealso><see cref="Checksum"/></seealso>
		public static implicit operator string(Checksum checksum)
		{
			return checksum.ToString();
		}

		/// <summary>
		/// Compares this instance with a specified object and indicates whether this instance precedes, follows, or appears in the same position in the sort order as the specified object. 
		/// </summary>
		/// <param name="obj">An object, or <code>null</code>. </param>
		/// <returns>A signed number indicating the relative values of this instance and the <code>value</code> parameter.</returns>
		public int CompareTo(object obj)
		{
			// Null or any non-Checksum value sorts before this instance, so the result is 1.
			if (obj == null || !(obj is Checksum))
				return 1;

			var x = this;
			var y = (Checksum)obj;

			// Ordering is by algorithm first, then by byte length, then byte by byte. For the same
			// algorithm, {1,2} against {1,3} gives a negative result at the second byte, and
			// {1,2,3} sorts after any two-byte value.
			int res = x.algorithmId.CompareTo(y.Algorithm);
			if (res != 0)
				return res;

			byte[] xb = x.data;
			byte[] yb = y.GetBytes();

			res = xb.Length.CompareTo(yb.Length);
			if (res != 0)
				return res;

			for (int i = 0; i < xb.Length; i++)
			{
				res = xb[i].CompareTo(yb[i]);
				if (res != 0)
					return res;
			}

			return res;
		}

		/// <summary>
		/// Determines whether two checksums are equal.
		/// </summary>
		/// <param name="obj">An object that is compared to this checksum value.</param>
		/// <returns><code>True</code> if checksums are equal, otherwise <code>false</code>.</returns>
		public override bool Equals(object obj)
		{
			// Equality reuses the ordering, so it requires the same algorithm, the same length and
			// identical bytes.
			return this.CompareTo(obj) == 0;
		}

		/// <summary>
		/// Returns a hash code for this instance. 
		/// </summary>
		/// <returns>A 32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			// Rotates the running value left by one bit and XORs in each byte. For bytes {1,2} the
			// value becomes 1, then the rotation gives 2 and 2 XOR 2 gives 0. The algorithm is not
			// mixed in, which agrees with Equals because equal values always share their bytes.
			uint hash = 0;
			for (uint i = 0; i < this.data.Length; i++)
			{
				// SAFETY: Using xor on an unsigned type is binary compatible with signed types.
				unchecked
				{
					hash = (this.data[i] ^ ((hash << 1) | (hash >> 31)));
				}
			}
			return (int)hash;
		}

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>The string representation of the value of this structure as a
		///  hexadecimal string.</returns>
		public override string ToString()
		{
			// The hex text is produced by vsbil.asoqq on first use and reused afterwards.
			return hexString ?? (hexString = galnovex.vsbil.asoqq(data));
		}

		private struct StreamFunctions
		{
			public readonly Action<SeekOrigin, long> Seek;
			public readonly Func<byte[], int, int, int> Read;
			public StreamFunctions(Action<SeekOrigin, long> seek, Func<byte[], int, int, int> read)
			{
				Seek = seek;
				Read = read;
			}
		}
		
		/// <summary>
		/// Hashes at most length bytes and returns how many were actually read. Each pass asks for
		/// up to 65536 bytes. The loop stops when a read returns fewer bytes than requested, which
		/// marks the end of the source, or when nothing remains. For length 70000 it reads 65536
		/// bytes and then 4464.
		/// </summary>
		private static ulong ComputeHash(StreamFunctions functions, ulong length, ChecksumAlgorithm algorithm, out byte[] hash)
		{
			using (var hh = new HashingAlgorithm((HashingAlgorithmId)algorithm, true))
			using (var transform = hh.CreateTransform())
			{
				var buffer = new byte[65536];
				ulong remains = length;
				int count;
				int read;
				do
				{
					count = (int)Math.Min(remains, 65536);
					read = functions.Read(buffer, 0, count);
					if (read > 0)
					{
						transform.Process(buffer, 0, read);
						remains -= (uint)read;
					}
				}
				while (read >= count && remains != 0);

				hash = transform.GetHash();
				return length - remains;
			}
		}

		internal static byte[] Compute(zezth source, ChecksumAlgorithm algorithm, ulong length, uint blockSize)
		{
			return ComputeBlocks(
				new StreamFunctions(
					(startLocation, offset) => source.udrwt((zlqyh)startLocation, offset),
					source.vgiyn), algorithm, length, blockSize);
		}

		internal static byte[] ComputeFromStream(Stream stream, ChecksumAlgorithm algorithm, ulong length, uint blockSize)
		{
			return ComputeBlocks(
				new StreamFunctions(
					(startLocation, offset) => stream.Seek(offset, startLocation),
					stream.Read), algorithm, length, blockSize);
		}

		private static byte[] ComputeBlocks(StreamFunctions functions, ChecksumAlgorithm algorithm, ulong length, uint blockSize)
		{
			byte[] checksum = null;
			bxvus<byte[], pwoes<byte[]>> checksums = default(bxvus<byte[], pwoes<byte[]>>);

			// A length of 0 means read until the source ends, expressed as ulong.MaxValue; a
			// blockSize of 0 means a single block covering everything.
			ulong remains = length == 0 ? ulong.MaxValue : length;

			ulong processed;
			ulong pp;
			do
			{
				pp = blockSize == 0 ? remains : Math.Min(blockSize, remains);

				byte[] bytes;

				processed = ComputeHash(functions, pp, algorithm, out bytes);

				// Blocks that produced no data add no hash. The first hash is held alone. When a
				// second hash arrives, checksums is set from dvpkv.vlhbb and the first hash is
				// passed to nfvgm before the new one, so block order is kept.
				if (processed > 0)
				{
					if (checksum == null)
					{
						checksum = bytes;
					}
					else
					{
						if (checksums.bcaya)
						{
							checksums = dvpkv.vlhbb<byte[]>(8);
							checksums.nfvgm(checksum);
						}
						checksums.nfvgm(bytes);
					}
				}

				// The loop ends when a block reads nothing, when the requested length is used up,
				// or when a block comes back shorter than its size.
				remains -= processed;
			}
			while (processed != 0 && remains != 0 && processed >= pp);

			// With at most one hashed block, that single hash is returned as it is, or ngigk.xvued
			// when no data was read at all.
			if (checksums.bcaya)
			{
				return (checksum != null)
					? checksum
					: ngigk.xvued;
			}

			// Several block hashes are concatenated in order, each copied using the first hash's
			// length. For length 150000 and blockSize 65536 there are three blocks (65536, 65536
			// and 18928 bytes), so the result holds three hashes.
			int checksumSize = checksums[0].Length;
			byte[] result = new byte[checksums.soasc * checksumSize];
			for (int i = 0; i < checksums.soasc; i++)
			{
				Array.Copy(checksums[i], 0, result, i * checksumSize, checksumSize);
			}

			checksums.chkwc();

			return result;
		}
	}
}
