using System;
using System.Security.Cryptography;
using Rebex.Internal;

namespace Asn1Internal
{
	/// <summary>
	/// An ASN.1 INTEGER, kept as its contents: the minimal two's complement big-endian octets.
	/// </summary>
	internal class Asn1Integer : IAsn1Object
	{
		private byte[] value;
		private int length;

		public Asn1Integer()
		{
		}

		/// <summary>
		/// Creates an INTEGER holding the given number.
		/// </summary>
		public Asn1Integer(int number)
		{
			int count = 4;
			// Drop leading bytes that only repeat the sign of the next byte: 0 gives 00, 127
			// gives 7F, 128 gives 00 80 and -1 gives FF.
			while (count > 1)
			{
				int top = (number >> (8 * (count - 1))) & 0xFF;
				int nextSign = (number >> (8 * (count - 1) - 1)) & 1;
				if ((top == 0 && nextSign == 0) || (top == 0xFF && nextSign == 1))
					count--;
				else
					break;
			}

			this.value = new byte[count];
			for (int i = 0; i < count; i++)
				this.value[i] = (byte)(number >> (8 * (count - 1 - i)));
			this.length = count;
		}

		/// <summary>
		/// Creates an INTEGER from big-endian octets. When signed is false they are taken as an
		/// unsigned magnitude, so a zero byte is put in front of a value whose top bit is set;
		/// when signed is true they are taken as two's complement. Redundant leading bytes are
		/// removed in both cases.
		/// </summary>
		public Asn1Integer(byte[] value, bool signed)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			byte[] data;
			if (signed)
			{
				if (value.Length == 0)
					throw new ArgumentException("An INTEGER needs at least one byte.", "value");
				data = value;
			}
			else
			{
				byte[] magnitude = TrimLeadingZeros(value);
				if ((magnitude[0] & 0x80) != 0)
				{
					data = new byte[magnitude.Length + 1];
					Buffer.BlockCopy(magnitude, 0, data, 1, magnitude.Length);
				}
				else
				{
					data = magnitude;
				}
			}

			int start = 0;
			while (start < data.Length - 1 &&
				((data[start] == 0 && (data[start + 1] & 0x80) == 0) ||
				(data[start] == 0xFF && (data[start + 1] & 0x80) != 0)))
			{
				start++;
			}

			this.value = new byte[data.Length - start];
			Buffer.BlockCopy(data, start, this.value, 0, this.value.Length);
			this.length = this.value.Length;
		}

		/// <summary>
		/// Gets the contents of the INTEGER: two's complement big-endian octets, with a leading
		/// zero byte for a positive value whose top bit would otherwise be set.
		/// </summary>
		public byte[] Value
		{
			get
			{
				if (this.value == null)
					return null;
				if (this.value.Length != this.length)
					Array.Resize(ref this.value, this.length);
				return this.value;
			}
		}

		/// <summary>
		/// Returns the value without leading zero bytes, keeping one byte for zero itself.
		/// </summary>
		public static byte[] TrimLeadingZeros(byte[] value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			int start = 0;
			while (start < value.Length - 1 && value[start] == 0)
				start++;

			if (value.Length == 0)
				return new byte[1];
			if (start == 0)
				return value;

			byte[] result = new byte[value.Length - start];
			Buffer.BlockCopy(value, start, result, 0, result.Length);
			return result;
		}

		/// <summary>
		/// Returns an unsigned value with leading zero bytes removed and then put back up to the
		/// given length, so that a shorter value is left-padded with zeros. A value that needs
		/// more than maxLength bytes is rejected.
		/// </summary>
		/// <exception cref="CryptographicException">The value is longer than maxLength.</exception>
		public static byte[] FitToLength(byte[] value, int length, int maxLength)
		{
			byte[] trimmed = TrimLeadingZeros(value);
			if (trimmed.Length > maxLength)
				throw new CryptographicException("Integer value is too long.");
			if (trimmed.Length >= length)
				return trimmed;

			byte[] result = new byte[length];
			Buffer.BlockCopy(trimmed, 0, result, length - trimmed.Length, trimmed.Length);
			return result;
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			Asn1Decoder.CheckTag(Asn1Tag.Integer, tag, constructed);
			this.value = new byte[0];
			this.length = 0;
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			return null;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			if (this.length + count > this.value.Length)
				Array.Resize(ref this.value, this.length + count);

			Buffer.BlockCopy(buffer, offset, this.value, this.length, count);
			this.length += count;
		}

		void IAsn1Object.Finish()
		{
			if (this.length == 0)
				throw new CryptographicException("ASN.1 INTEGER has empty contents.");
		}

		public void Encode(Asn1Writer writer)
		{
			if (this.value == null)
				throw new CryptographicException("The INTEGER has no value.");

			writer.WritePrimitive(Asn1Tag.Integer, this.value, 0, this.length);
		}
	}
}
