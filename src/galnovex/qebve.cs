/*
 * Raw key material of the key schedule (vjogk). katgb is true only for a value built through the
 * constructor, which rejects empty material; idwzu throws for a default value. It converts to and
 * from the pseudo-random key epfek and from expanded output entfv.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Base wrapper for raw key material. The constructor rejects a collection flagged uvgli, and a
	/// default instance stays invalid.
	/// </summary>
	internal struct qebve : IEquatable<qebve>
	{
		[twiit]
		private twqcv<byte> secretValue;

		[twiit]
		private bool isValid;

		public qebve(twqcv<byte> secret)
		{
			this = default(qebve);
			if (secret.uvgli)
			{
				throw new ArgumentNullException("secret");
			}
			secretValue = secret;
			isValid = true;
		}

		public bool katgb
		{
			get
			{
				return isValid;
			}
		}

		public twqcv<byte> vjogk
		{
			get
			{
				return secretValue;
			}
		}

		public void idwzu()
		{
			if (!katgb)
			{
				mvphh.xvcdw<qebve>();
			}
		}

		public bool Equals(qebve other)
		{
			return vjogk.Equals(other.vjogk);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is qebve && Equals((qebve)obj);
		}

		public override int GetHashCode()
		{
			return vjogk.GetHashCode();
		}

		public static implicit operator twqcv<byte>(qebve secret)
		{
			secret.idwzu();
			return secret.vjogk;
		}

		/// <summary>
		/// Lets a secret be passed where the PRK type epfek is expected, with the validity
		/// assertion applied first.
		/// </summary>
		public static implicit operator epfek(qebve secret)
		{
			secret.idwzu();
			return new epfek(secret.vjogk);
		}

		/// <summary>
		/// The reverse conversions go through the constructor, so empty key material throws here.
		/// </summary>
		public static implicit operator qebve(epfek pseudoRandomKey)
		{
			return new qebve(pseudoRandomKey.rkfyo);
		}

		public static implicit operator qebve(entfv outputKeyingMaterial)
		{
			return new qebve(outputKeyingMaterial.hknxu);
		}

		public override string ToString()
		{
			return vsbil.yaxws("Value: {0}", secretValue);
		}
	}
}
