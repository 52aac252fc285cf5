using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace galnovex
{
	/// <summary>
	/// An ASN.1 UTCTime or GeneralizedTime value, kept as a UTC DateTime.
	/// </summary>
	internal class Asn1Time : IAsn1
	{
		private DateTime value;
		private Asn1NestingMode mode;
		private bool hasValue;
		private System.IO.MemoryStream content;

		public Asn1Time()
		{
		}

		/// <summary>
		/// Creates a time value that is written with the given tag, UtcTime or GeneralizedTime. A
		/// local time is converted to UTC.
		/// </summary>
		public Asn1Time(DateTime value, Asn1NestingMode mode)
		{
			if (mode != Asn1NestingMode.UtcTime && mode != Asn1NestingMode.GeneralizedTime)
				throw new ArgumentException("Not an ASN.1 time type.", "mode");

			this.value = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
			this.mode = mode;
			this.hasValue = true;
		}

		/// <summary>
		/// Returns the time in UTC.
		/// </summary>
		public DateTime GetValue()
		{
			if (!this.hasValue)
				throw new InvalidOperationException("The time has no value.");

			return this.value;
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			if (mode != Asn1NestingMode.UtcTime && mode != Asn1NestingMode.GeneralizedTime)
				throw new CryptographicException("Unexpected ASN.1 tag " + mode + " where a time was expected.");
			if (isProtected)
				throw new CryptographicException("ASN.1 time must be primitive.");

			this.mode = mode;
			this.hasValue = false;
			this.content = new System.IO.MemoryStream();
		}

		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return null;
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length)
		{
			this.content.Write(data, index, length);
		}

		void IAsn1.ComposeOut()
		{
			string text = Encoding.ASCII.GetString(this.content.ToArray());
			this.value = Parse(text, this.mode == Asn1NestingMode.UtcTime);
			this.hasValue = true;
		}

		/// <summary>
		/// Writes the DER form: YYMMDDHHMMSSZ for UTCTime and YYYYMMDDHHMMSS[.fff]Z for
		/// GeneralizedTime, with trailing zeros of the fraction left out.
		/// </summary>
		void IAsn1.Explode(Asn1Tamer target)
		{
			if (!this.hasValue)
				throw new CryptographicException("The time has no value.");

			string text;
			if (this.mode == Asn1NestingMode.UtcTime)
			{
				if (this.value.Year < 1950 || this.value.Year > 2049)
					throw new CryptographicException("UTCTime holds only the years 1950 to 2049.");
				text = this.value.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + "Z";
			}
			else
			{
				text = this.value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
				long fraction = this.value.Ticks % TimeSpan.TicksPerSecond;
				if (fraction != 0)
					text += "." + fraction.ToString("0000000", CultureInfo.InvariantCulture).TrimEnd('0');
				text += "Z";
			}

			target.WritePrimitive(this.mode, Encoding.ASCII.GetBytes(text));
		}

		/// <summary>
		/// Parses the BER forms: a two-digit year (1950 to 2049) for UTCTime or four digits for
		/// GeneralizedTime, then month, day, hour, optional minutes and seconds, an optional
		/// fraction (GeneralizedTime only) and Z or an offset +HHMM or -HHMM. A GeneralizedTime
		/// without a zone is taken as UTC.
		/// </summary>
		private static DateTime Parse(string text, bool utcTime)
		{
			int pos = 0;
			int year;
			if (utcTime)
			{
				year = ReadDigits(text, ref pos, 2);
				year += year < 50 ? 2000 : 1900;
			}
			else
			{
				year = ReadDigits(text, ref pos, 4);
			}

			int month = ReadDigits(text, ref pos, 2);
			int day = ReadDigits(text, ref pos, 2);
			int hour = ReadDigits(text, ref pos, 2);
			int minute = 0;
			int second = 0;
			long ticks = 0;
			if (pos < text.Length && char.IsDigit(text[pos]))
			{
				minute = ReadDigits(text, ref pos, 2);
				if (pos < text.Length && char.IsDigit(text[pos]))
					second = ReadDigits(text, ref pos, 2);
			}

			if (!utcTime && pos < text.Length && (text[pos] == '.' || text[pos] == ','))
			{
				pos++;
				int start = pos;
				long scale = TimeSpan.TicksPerSecond;
				while (pos < text.Length && char.IsDigit(text[pos]))
				{
					scale /= 10;
					ticks += (text[pos] - '0') * scale;
					pos++;
				}
				if (pos == start)
					throw new CryptographicException("Invalid ASN.1 time.");
			}

			TimeSpan offset = TimeSpan.Zero;
			if (pos < text.Length && text[pos] == 'Z')
			{
				pos++;
			}
			else if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
			{
				bool negative = text[pos] == '-';
				pos++;
				int offsetHours = ReadDigits(text, ref pos, 2);
				int offsetMinutes = ReadDigits(text, ref pos, 2);
				offset = new TimeSpan(offsetHours, offsetMinutes, 0);
				if (negative)
					offset = offset.Negate();
			}
			else if (utcTime)
			{
				throw new CryptographicException("UTCTime has no time zone.");
			}

			if (pos != text.Length)
				throw new CryptographicException("Invalid ASN.1 time.");

			try
			{
				DateTime local = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc).AddTicks(ticks);
				return local - offset;
			}
			catch (ArgumentOutOfRangeException ex)
			{
				throw new CryptographicException("Invalid ASN.1 time.", ex);
			}
		}

		private static int ReadDigits(string text, ref int pos, int count)
		{
			if (pos + count > text.Length)
				throw new CryptographicException("Invalid ASN.1 time.");

			int result = 0;
			for (int i = 0; i < count; i++)
			{
				char c = text[pos++];
				if (c < '0' || c > '9')
					throw new CryptographicException("Invalid ASN.1 time.");
				result = result * 10 + (c - '0');
			}
			return result;
		}
	}
}
