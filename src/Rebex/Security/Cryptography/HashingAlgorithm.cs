using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// A hashing algorithm, plain or as an HMAC, that creates hash transforms.
	/// </summary>
	public class HashingAlgorithm : IDisposable
	{
		private readonly HashingAlgorithmId algorithm;
		private HashingAlgorithmKeyMode keyMode;
		private byte[] key;

		/// <summary>
		/// Creates a hashing algorithm of the given kind.
		/// </summary>
		/// <exception cref="CryptographicException">The algorithm is not supported.</exception>
		public HashingAlgorithm(HashingAlgorithmId algorithm)
		{
			if (GetName(algorithm).Name == null)
				throw new CryptographicException(string.Format("Hashing algorithm '{0}' is not supported.", algorithm));
			this.algorithm = algorithm;
		}

		/// <summary>
		/// Creates a hashing algorithm of the given kind. Legacy algorithms (MD5, SHA-1) are
		/// supported either way; the flag is accepted for callers that ask for them explicitly.
		/// </summary>
		public HashingAlgorithm(HashingAlgorithmId algorithm, bool allowLegacy)
			: this(algorithm)
		{
		}

		/// <summary>
		/// Gets the algorithm.
		/// </summary>
		public HashingAlgorithmId Algorithm
		{
			get { return algorithm; }
		}

		/// <summary>
		/// Gets or sets whether the key is used (HMAC) or not.
		/// </summary>
		public HashingAlgorithmKeyMode KeyMode
		{
			get { return keyMode; }
			set { keyMode = value; }
		}

		/// <summary>
		/// Sets the HMAC key.
		/// </summary>
		public void SetKey(byte[] key)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			this.key = (byte[])key.Clone();
		}

		/// <summary>
		/// Creates a transform that hashes data in parts.
		/// </summary>
		public IHashTransform CreateTransform()
		{
			if (keyMode == HashingAlgorithmKeyMode.HMAC)
			{
				if (key == null)
					throw new CryptographicException("No HMAC key has been set.");
				return new Transform(IncrementalHash.CreateHMAC(GetName(algorithm), key));
			}
			return new Transform(IncrementalHash.CreateHash(GetName(algorithm)));
		}

		/// <summary>
		/// Computes the hash (or HMAC) of the buffer.
		/// </summary>
		public byte[] ComputeHash(byte[] buffer)
		{
			using (IHashTransform transform = CreateTransform())
			{
				transform.Process(buffer, 0, buffer.Length);
				return transform.GetHash();
			}
		}

		/// <summary>
		/// Computes the plain hash of the buffer.
		/// </summary>
		public static byte[] ComputeHash(HashingAlgorithmId algorithm, byte[] buffer)
		{
			using (HashingAlgorithm hashing = new HashingAlgorithm(algorithm))
			{
				return hashing.ComputeHash(buffer);
			}
		}

		/// <summary>
		/// Computes the plain hash of <paramref name="count"/> bytes of the buffer at <paramref name="offset"/>.
		/// </summary>
		public static byte[] ComputeHash(HashingAlgorithmId algorithm, byte[] buffer, int offset, int count)
		{
			using (HashingAlgorithm hashing = new HashingAlgorithm(algorithm))
			using (IHashTransform transform = hashing.CreateTransform())
			{
				transform.Process(buffer, offset, count);
				return transform.GetHash();
			}
		}

		/// <summary>
		/// Tells whether plain hashes of the given algorithm can be computed here.
		/// </summary>
		internal static bool IsSupported(HashingAlgorithmId algorithm)
		{
			return GetName(algorithm) != default(HashAlgorithmName);
		}

		/// <summary>
		/// Returns the hash size in bytes, or null for an unsupported algorithm.
		/// </summary>
		internal static int? eenrp(HashingAlgorithmId algorithm)
		{
			switch (algorithm)
			{
				case HashingAlgorithmId.MD5: return 16;
				case HashingAlgorithmId.SHA1: return 20;
				case HashingAlgorithmId.SHA224: return 28;
				case HashingAlgorithmId.SHA256: return 32;
				case HashingAlgorithmId.SHA384: return 48;
				case HashingAlgorithmId.SHA512: return 64;
				default: return null;
			}
		}

		/// <summary>
		/// Creates a block-by-block hash algorithm of the given kind. Legacy algorithms are
		/// supported either way; the flag is accepted for callers that ask for them explicitly.
		/// </summary>
		/// <exception cref="CryptographicException">The algorithm is not supported.</exception>
		internal static HashAlgorithm Create(HashingAlgorithmId algorithm, bool allowLegacy)
		{
			switch (algorithm)
			{
				case HashingAlgorithmId.MD5: return MD5.Create();
				case HashingAlgorithmId.SHA1: return SHA1.Create();
				case HashingAlgorithmId.SHA256: return SHA256.Create();
				case HashingAlgorithmId.SHA384: return SHA384.Create();
				case HashingAlgorithmId.SHA512: return SHA512.Create();
				default: throw new CryptographicException(string.Format("Hashing algorithm '{0}' is not supported.", algorithm));
			}
		}

		private static HashAlgorithmName GetName(HashingAlgorithmId algorithm)
		{
			switch (algorithm)
			{
				case HashingAlgorithmId.MD5: return HashAlgorithmName.MD5;
				case HashingAlgorithmId.SHA1: return HashAlgorithmName.SHA1;
				case HashingAlgorithmId.SHA256: return HashAlgorithmName.SHA256;
				case HashingAlgorithmId.SHA384: return HashAlgorithmName.SHA384;
				case HashingAlgorithmId.SHA512: return HashAlgorithmName.SHA512;
				default: return default(HashAlgorithmName);
			}
		}

		/// <summary>
		/// Releases the key.
		/// </summary>
		public void Dispose()
		{
			if (key != null)
				Array.Clear(key, 0, key.Length);
			key = null;
		}

		private sealed class Transform : IHashTransform
		{
			private readonly IncrementalHash hash;

			public Transform(IncrementalHash hash)
			{
				this.hash = hash;
			}

			public int HashSize
			{
				get { return hash.HashLengthInBytes * 8; }
			}

			public void Process(byte[] buffer, int offset, int count)
			{
				hash.AppendData(buffer, offset, count);
			}

			public byte[] GetHash()
			{
				return hash.GetHashAndReset();
			}

			public void Reset()
			{
				hash.GetHashAndReset();
			}

			public void Dispose()
			{
				hash.Dispose();
			}
		}
	}
}
