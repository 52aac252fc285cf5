/*
 * The server-side secret of a key schedule, exactly one hash long; the conversions throw for a
 * default value.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// A server traffic secret whose length must equal hashSizeInBytes, checked the same way as the
	/// other secret wrappers.
	/// </summary>
	internal struct lackc : IEquatable<lackc>
	{
		[twiit]
		private qebve secret;

		[twiit]
		private koluc hashSize;

		[twiit]
		private bool isValid;

		public lackc(qebve serverSecret, koluc hashSizeInBytes)
		{
			serverSecret.idwzu();
			hashSizeInBytes.tqnkc();
			secret = serverSecret;
			hashSize = hashSizeInBytes;
			if (serverSecret.vjogk.Length != (int)hashSizeInBytes)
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
				mvphh.xvcdw<lackc>();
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

		public bool Equals(lackc other)
		{
			return secret.Equals(other.secret) && hashSize.Equals(other.hashSize);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is lackc && Equals((lackc)obj);
		}

		public override int GetHashCode()
		{
			return secret.GetHashCode() * 397 ^ hashSize.GetHashCode();
		}

		public override string ToString()
		{
			return vsbil.qxubk("lackc: HashHashSizeInBytes: {0}, Secret: {1}", hashSize, secret);
		}

		public static implicit operator qebve(lackc serverSecret)
		{
			serverSecret.AssertIsValid();
			return serverSecret.secret;
		}

		public static implicit operator twqcv<byte>(lackc serverSecret)
		{
			serverSecret.AssertIsValid();
			return serverSecret.Secret;
		}
	}
}
