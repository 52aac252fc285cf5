/*
 * Value type pairing two byte sequences, given as x and y, with a validity flag; only the
 * two-argument constructor sets the flag, so a default instance stays invalid, and equality and
 * hashing cover all three fields.
 */
using System;
namespace galnovex
{
	internal struct chbad : IEquatable<chbad>
	{
		private bool isValid;

		private twqcv<byte> xValue;

		private twqcv<byte> yValue;

		public bool jwbya
		{
			get
			{
				return isValid;
			}
			private set
			{
				isValid = value;
			}
		}

		/// <summary>
		/// Returns 4 whatever the stored sequences hold.
		/// </summary>
		public byte qcnju => 4;

		public twqcv<byte> knkkw
		{
			get
			{
				return xValue;
			}
			private set
			{
				xValue = value;
			}
		}

		public twqcv<byte> rkdpg
		{
			get
			{
				return yValue;
			}
			private set
			{
				yValue = value;
			}
		}

		public chbad(twqcv<byte> x, twqcv<byte> y)
		{
			// Clearing the struct first lets the property setters run; if either argument has
			// uvgli set, construction throws before any field is assigned.
			this = default(chbad);
			if (x.uvgli)
			{
				throw new ArgumentNullException("x");
			}
			if (y.uvgli)
			{
				throw new ArgumentNullException("y");
			}
			knkkw = x;
			rkdpg = y;
			jwbya = true;
		}

		public bool Equals(chbad other)
		{
			if (jwbya == other.jwbya && knkkw.Equals(other.knkkw))
			{
				return rkdpg.Equals(other.rkdpg);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj is chbad)
			{
				return Equals((chbad)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return (jwbya.GetHashCode() * 397 ^ knkkw.GetHashCode()) * 397 ^ rkdpg.GetHashCode();
		}
	}
}
