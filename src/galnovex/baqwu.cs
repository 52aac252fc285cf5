using System;
using System.Numerics;

namespace galnovex
{
	/// <summary>
	/// Arbitrary-precision signed integer used by the Edwards-curve key code and by the ASN.1
	/// integer value, backed by <see cref="BigInteger"/>.
	/// </summary>
	internal struct baqwu : IEquatable<baqwu>, IComparable<baqwu>
	{
		private readonly BigInteger value;

		private baqwu(BigInteger value)
		{
			this.value = value;
		}

		/// <summary>
		/// The number two.
		/// </summary>
		public static baqwu rqnob
		{
			get { return new baqwu(2); }
		}

		/// <summary>
		/// Gets whether the number is even.
		/// </summary>
		public bool ggaac
		{
			get { return value.IsEven; }
		}

		/// <summary>
		/// Reads a two's complement number stored little endian.
		/// </summary>
		public static baqwu ekxbj(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			return new baqwu(new BigInteger(data, false, false));
		}

		/// <summary>
		/// Reads a two's complement number stored big endian.
		/// </summary>
		public static baqwu tjuzh(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			return new baqwu(new BigInteger(data, false, true));
		}

		/// <summary>
		/// Reads a little-endian unsigned magnitude of <paramref name="count"/> bytes at
		/// <paramref name="offset"/> and gives it the sign <paramref name="sign"/> (1, 0 or -1).
		/// </summary>
		public static baqwu hzhbc(byte[] data, int offset, int count, int sign)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (offset < 0 || count < 0 || offset + count > data.Length)
				throw new ArgumentOutOfRangeException("count");
			var magnitude = new BigInteger(new ReadOnlySpan<byte>(data, offset, count), true, false);
			return new baqwu(magnitude * Math.Sign(sign));
		}

		/// <summary>
		/// Divides <paramref name="dividend"/> by <paramref name="divisor"/>, truncating toward zero.
		/// </summary>
		public static void gwkwi(baqwu dividend, baqwu divisor, out baqwu quotient, out baqwu remainder)
		{
			BigInteger r;
			var q = BigInteger.DivRem(dividend.value, divisor.value, out r);
			quotient = new baqwu(q);
			remainder = new baqwu(r);
		}

		/// <summary>
		/// Returns the big-endian bytes: two's complement when <paramref name="signed"/> is set,
		/// otherwise the unsigned magnitude without a sign byte.
		/// </summary>
		public byte[] xcdst(bool signed)
		{
			if (signed)
				return value.ToByteArray(false, true);
			return BigInteger.Abs(value).ToByteArray(true, true);
		}

		/// <summary>
		/// Returns the value as a 32-bit integer.
		/// </summary>
		public int exjjw()
		{
			return (int)value;
		}

		/// <summary>
		/// Returns the negated value.
		/// </summary>
		public baqwu sqjdf()
		{
			return new baqwu(-value);
		}

		/// <summary>
		/// Returns the non-negative remainder of the division by <paramref name="modulus"/>.
		/// </summary>
		public baqwu tykui(baqwu modulus)
		{
			var r = BigInteger.Remainder(value, modulus.value);
			if (r.Sign < 0)
				r += BigInteger.Abs(modulus.value);
			return new baqwu(r);
		}

		/// <summary>
		/// Returns this value raised to <paramref name="exponent"/> modulo <paramref name="modulus"/>.
		/// </summary>
		public baqwu evprx(baqwu exponent, baqwu modulus)
		{
			return new baqwu(BigInteger.ModPow(tykui(modulus).value, exponent.value, modulus.value));
		}

		public static implicit operator baqwu(int value)
		{
			return new baqwu(value);
		}

		public static implicit operator baqwu(uint value)
		{
			return new baqwu(value);
		}

		public static implicit operator baqwu(long value)
		{
			return new baqwu(value);
		}

		public static baqwu operator +(baqwu a, baqwu b)
		{
			return new baqwu(a.value + b.value);
		}

		public static baqwu operator -(baqwu a, baqwu b)
		{
			return new baqwu(a.value - b.value);
		}

		public static baqwu operator -(baqwu a)
		{
			return new baqwu(-a.value);
		}

		public static baqwu operator *(baqwu a, baqwu b)
		{
			return new baqwu(a.value * b.value);
		}

		public static baqwu operator /(baqwu a, baqwu b)
		{
			return new baqwu(a.value / b.value);
		}

		public static baqwu operator %(baqwu a, baqwu b)
		{
			return new baqwu(a.value % b.value);
		}

		public static baqwu operator >>(baqwu a, int shift)
		{
			return new baqwu(a.value >> shift);
		}

		public static baqwu operator <<(baqwu a, int shift)
		{
			return new baqwu(a.value << shift);
		}

		public static bool operator ==(baqwu a, baqwu b)
		{
			return a.value == b.value;
		}

		public static bool operator !=(baqwu a, baqwu b)
		{
			return a.value != b.value;
		}

		public static bool operator <(baqwu a, baqwu b)
		{
			return a.value < b.value;
		}

		public static bool operator >(baqwu a, baqwu b)
		{
			return a.value > b.value;
		}

		public static bool operator <=(baqwu a, baqwu b)
		{
			return a.value <= b.value;
		}

		public static bool operator >=(baqwu a, baqwu b)
		{
			return a.value >= b.value;
		}

		public bool Equals(baqwu other)
		{
			return value == other.value;
		}

		public int CompareTo(baqwu other)
		{
			return value.CompareTo(other.value);
		}

		public override bool Equals(object obj)
		{
			return obj is baqwu && Equals((baqwu)obj);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		/// <summary>
		/// Returns the value in hexadecimal digits, with a leading minus sign when negative.
		/// </summary>
		public override string ToString()
		{
			var hex = BigInteger.Abs(value).ToString("X").TrimStart('0');
			if (hex.Length == 0)
				hex = "0";
			return value.Sign < 0 ? "-" + hex : hex;
		}
	}
}
