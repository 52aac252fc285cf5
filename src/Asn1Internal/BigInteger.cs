using System;

namespace Asn1Internal
{
	/// <summary>
	/// An arbitrary-precision integer read from and written to big-endian byte arrays, as ASN.1
	/// INTEGER values and key parameters hold them.
	/// </summary>
	internal sealed class BigInteger
	{
		private readonly System.Numerics.BigInteger value;

		private BigInteger(System.Numerics.BigInteger value)
		{
			this.value = value;
		}

		/// <summary>
		/// Reads an unsigned big-endian magnitude.
		/// </summary>
		public static BigInteger FromUnsignedBytes(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			return new BigInteger(new System.Numerics.BigInteger(data, true, true));
		}

		public static implicit operator BigInteger(int value)
		{
			return new BigInteger(value);
		}

		public static BigInteger operator -(BigInteger left, BigInteger right)
		{
			return new BigInteger(left.value - right.value);
		}

		/// <summary>
		/// Divides, truncating toward zero.
		/// </summary>
		public static BigInteger operator /(BigInteger left, BigInteger right)
		{
			return new BigInteger(left.value / right.value);
		}

		/// <summary>
		/// Returns this value modulo the given positive modulus, always in the range from zero to
		/// the modulus minus one.
		/// </summary>
		public BigInteger Mod(BigInteger modulus)
		{
			if (modulus.value.Sign <= 0)
				throw new ArgumentOutOfRangeException("modulus");

			System.Numerics.BigInteger result = System.Numerics.BigInteger.Remainder(this.value, modulus.value);
			if (result.Sign < 0)
				result += modulus.value;
			return new BigInteger(result);
		}

		/// <summary>
		/// Returns the value as minimal big-endian bytes: two's complement when signed is true, or
		/// the unsigned magnitude of a non-negative value when it is false.
		/// </summary>
		public byte[] ToByteArray(bool signed)
		{
			if (!signed && this.value.Sign < 0)
				throw new InvalidOperationException("A negative value has no unsigned form.");

			return this.value.ToByteArray(!signed, true);
		}
	}
}
