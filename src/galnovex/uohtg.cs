/*
 * The resumption secret of a key schedule, exactly one hash long; the conversions throw for a
 * default value.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// A resumption secret bound to a hash size, with the same length rule and validity flag as
	/// PreBaseSecret.
	/// </summary>
	internal struct uohtg : IEquatable<uohtg>
	{
		[twiit]
		private qebve secret;

		[twiit]
		private koluc hashSize;

		[twiit]
		private bool isValid;

		public uohtg(qebve resumptionSecret, koluc hashSizeInBytes)
		{
			resumptionSecret.idwzu();
			hashSizeInBytes.tqnkc();
			secret = resumptionSecret;
			hashSize = hashSizeInBytes;
			if (resumptionSecret.vjogk.Length != (int)hashSizeInBytes)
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
				mvphh.xvcdw<uohtg>();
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

		public bool Equals(uohtg other)
		{
			return secret.Equals(other.secret) && hashSize.Equals(other.hashSize);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is uohtg && Equals((uohtg)obj);
		}

		public override int GetHashCode()
		{
			return secret.GetHashCode() * 397 ^ hashSize.GetHashCode();
		}

		public override string ToString()
		{
			return vsbil.qxubk("uohtg: HashHashSizeInBytes: {0}, Secret: {1}", hashSize, secret);
		}

		public static implicit operator qebve(uohtg resumptionSecret)
		{
			resumptionSecret.AssertIsValid();
			return resumptionSecret.secret;
		}

		public static implicit operator twqcv<byte>(uohtg resumptionSecret)
		{
			resumptionSecret.AssertIsValid();
			return resumptionSecret.Secret;
		}
	}
}
