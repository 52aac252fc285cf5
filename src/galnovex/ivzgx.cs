/*
 * Wraps hash-sized byte values in structs that check their length at construction and record
 * validity. A default instance has isValid false, and the implicit conversions assert validity
 * before handing out bytes. So only a value that passed its constructor's length check can be
 * converted.
 */
namespace galnovex
{
	using System;
	using System.Text;
	using Rebex.Security.Cryptography;

	internal struct TranscriptHash : IEquatable<TranscriptHash>
	{
		[twiit]
		private twqcv<byte> messagesHash;

		[twiit]
		private HashingAlgorithmId hashAlgorithm;

		[twiit]
		private bool isValid;

		public TranscriptHash(twqcv<byte> messagesHash, HashingAlgorithmId hashAlgorithm)
		{
			// Clearing every field first means isValid stays false unless the length check below
			// passes.
			this = default(TranscriptHash);
			// The length must equal what hzbcf.ifgmo gives for the algorithm, cast to int.
			// Otherwise an ArgumentException is thrown.
			if (messagesHash.Length != (int)hzbcf.ifgmo(hashAlgorithm))
			{
				throw new ArgumentException("hash");
			}
			this.messagesHash = messagesHash;
			this.hashAlgorithm = hashAlgorithm;
			isValid = true;
		}

		public twqcv<byte> MessagesHash
		{
			get
			{
				return messagesHash;
			}
		}

		public int Length
		{
			get
			{
				return MessagesHash.Length;
			}
		}

		public bool IsValid
		{
			get
			{
				return isValid;
			}
		}

		public HashingAlgorithmId HashAlgorithm
		{
			get
			{
				return hashAlgorithm;
			}
		}

		public void AssertIsValid()
		{
			if (!IsValid)
			{
				mvphh.xvcdw<pekls>();
			}
		}

		/// <summary>
		/// Only the hash bytes are compared, so equal bytes under different HashAlgorithm values
		/// count as equal. GetHashCode follows the same rule.
		/// </summary>
		public bool Equals(TranscriptHash other)
		{
			return MessagesHash.Equals(other.MessagesHash);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is TranscriptHash && Equals((TranscriptHash)obj);
		}

		public override int GetHashCode()
		{
			return MessagesHash.GetHashCode();
		}

		/// <summary>
		/// Both conversions assert validity first, so a default TranscriptHash cannot be turned
		/// into bytes or into a pekls.
		/// </summary>
		public static implicit operator twqcv<byte>(TranscriptHash messagesHash)
		{
			messagesHash.AssertIsValid();
			return messagesHash.MessagesHash;
		}

		public static implicit operator pekls(TranscriptHash messagesHash)
		{
			messagesHash.AssertIsValid();
			return new pekls(messagesHash.MessagesHash);
		}
	}

	internal struct PreBaseSecret : IEquatable<PreBaseSecret>
	{
		[twiit]
		private qebve secret;

		[twiit]
		private koluc hashSize;

		[twiit]
		private bool isValid;

		public PreBaseSecret(qebve preSecret, koluc hashSizeInBytes)
		{
			// Both arguments are checked before the length comparison, so an invalid qebve
			// fails with its own assertion and not the length error.
			preSecret.idwzu();
			hashSizeInBytes.tqnkc();
			secret = preSecret;
			hashSize = hashSizeInBytes;
			if (preSecret.vjogk.Length != (int)hashSizeInBytes)
			{
				throw new ArgumentException("secret");
			}
			isValid = true;
		}

		public bool IsValid
		{
			get
			{
				return isValid;
			}
		}

		public void AssertIsValid()
		{
			if (!IsValid)
			{
				mvphh.xvcdw<PreBaseSecret>();
			}
		}

		public twqcv<byte> Secret
		{
			get
			{
				return secret.vjogk;
			}
		}

		public koluc HashSizeInBytes
		{
			get
			{
				return hashSize;
			}
		}

		public bool Equals(PreBaseSecret other)
		{
			return secret.Equals(other.secret) && hashSize.Equals(other.hashSize);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is PreBaseSecret && Equals((PreBaseSecret)obj);
		}

		public override int GetHashCode()
		{
			// Multiplication binds tighter than ^, so this is (secret hash * 397) XOR (hashSize
			// hash). For example, hashes of 2 and 5 give 794 ^ 5 = 799.
			return secret.GetHashCode() * 397 ^ hashSize.GetHashCode();
		}

		public override string ToString()
		{
			return vsbil.qxubk("PreBaseSecret: HashHashSizeInBytes: {0}, Secret: {1}", hashSize, secret);
		}

		public static implicit operator qebve(PreBaseSecret preBaseSecret)
		{
			preBaseSecret.AssertIsValid();
			return preBaseSecret.secret;
		}

		public static implicit operator twqcv<byte>(PreBaseSecret preBaseSecret)
		{
			preBaseSecret.AssertIsValid();
			return preBaseSecret.Secret;
		}

		/// <summary>
		/// Builds the secret from hzbcf.ttkjq and sizes it with hzbcf.ifgmo, so the constructor's
		/// length check compares those two results for the algorithm.
		/// </summary>
		public static PreBaseSecret FromHashAlgorithm(HashingAlgorithmId hashAlgorithm)
		{
			return new PreBaseSecret(new qebve(hzbcf.ttkjq(hashAlgorithm)), hzbcf.ifgmo(hashAlgorithm));
		}
	}

}
