using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace galnovex
{
	/// <summary>
	/// ASN.1 time node, read from UTCTime or GeneralizedTime. It is written as UTCTime for the
	/// years 1950 to 2049 and as GeneralizedTime otherwise (RFC 5280, 4.1.2.5), in UTC with whole
	/// seconds.
	/// </summary>
	internal class zdiwc : owhmv
	{
		private DateTime value;
		private impwc type;

		/// <summary>
		/// Creates a blank node to be filled by a decoder.
		/// </summary>
		public zdiwc()
		{
			type = impwc.lionq;
		}

		/// <summary>
		/// Creates a node holding the given time; a local time is converted to UTC.
		/// </summary>
		public zdiwc(DateTime value)
		{
			if (value.Kind == DateTimeKind.Local)
				value = value.ToUniversalTime();
			value = new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);

			this.value = value;
			this.type = (value.Year >= 1950 && value.Year < 2050) ? impwc.lionq : impwc.svppu;
		}

		/// <summary>
		/// Creates a node holding the given time that is written as GeneralizedTime for every
		/// year, as structures that require GeneralizedTime need (RFC 6960, 4.2.1).
		/// </summary>
		public zdiwc(DateTime value, bool generalized)
			: this(value)
		{
			if (generalized)
				this.type = impwc.svppu;
		}

		/// <summary>
		/// Returns the time in UTC.
		/// </summary>
		public DateTime ryrlm()
		{
			return value;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			if (constructed || (type != impwc.lionq && type != impwc.svppu))
				throw new CryptographicException("Unexpected ASN.1 element type.");
			this.type = type;
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return null;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			string text = Encoding.ASCII.GetString(buffer, offset, count);
			value = type == impwc.lionq ? ParseUtcTime(text) : ParseGeneralizedTime(text);
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.bbgut(gqxtn writer)
		{
			string format = type == impwc.lionq ? "yyMMddHHmmss'Z'" : "yyyyMMddHHmmss'Z'";
			string text = value.ToString(format, CultureInfo.InvariantCulture);
			writer.twlgp(type, Encoding.ASCII.GetBytes(text));
		}

		/// <summary>
		/// Reads YYMMDDHHMM[SS] followed by Z or a +hhmm/-hhmm offset; two-digit years below 50
		/// belong to the 2000s.
		/// </summary>
		private static DateTime ParseUtcTime(string text)
		{
			int pos = 0;
			int year = ReadDigits(text, ref pos, 2);
			year += year < 50 ? 2000 : 1900;
			return ParseRest(text, pos, year, false);
		}

		/// <summary>
		/// Reads YYYYMMDDHH[MM[SS[.fff]]] followed by Z, a +hhmm/-hhmm offset or nothing (taken as UTC).
		/// </summary>
		private static DateTime ParseGeneralizedTime(string text)
		{
			int pos = 0;
			int year = ReadDigits(text, ref pos, 4);
			return ParseRest(text, pos, year, true);
		}

		private static DateTime ParseRest(string text, int pos, int year, bool generalized)
		{
			int month = ReadDigits(text, ref pos, 2);
			int day = ReadDigits(text, ref pos, 2);
			int hour = ReadDigits(text, ref pos, 2);
			int minute = 0;
			int second = 0;
			long fraction = 0;

			if (!generalized || (pos < text.Length && char.IsDigit(text[pos])))
				minute = ReadDigits(text, ref pos, 2);
			if (pos < text.Length && char.IsDigit(text[pos]))
				second = ReadDigits(text, ref pos, 2);

			if (generalized && pos < text.Length && (text[pos] == '.' || text[pos] == ','))
			{
				pos++;
				int start = pos;
				long scale = TimeSpan.TicksPerSecond;
				while (pos < text.Length && char.IsDigit(text[pos]))
				{
					scale /= 10;
					fraction += (text[pos] - '0') * scale;
					pos++;
				}
				if (pos == start)
					throw new CryptographicException("Invalid ASN.1 time value.");
			}

			TimeSpan offset = TimeSpan.Zero;
			if (pos < text.Length && text[pos] == 'Z')
			{
				pos++;
			}
			else if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
			{
				int sign = text[pos] == '-' ? -1 : 1;
				pos++;
				int offsetHours = ReadDigits(text, ref pos, 2);
				int offsetMinutes = ReadDigits(text, ref pos, 2);
				offset = new TimeSpan(sign * offsetHours, sign * offsetMinutes, 0);
			}
			else if (!generalized)
			{
				throw new CryptographicException("Invalid ASN.1 time value.");
			}

			if (pos != text.Length)
				throw new CryptographicException("Invalid ASN.1 time value.");

			try
			{
				DateTime time = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
				return time.AddTicks(fraction) - offset;
			}
			catch (ArgumentOutOfRangeException x)
			{
				throw new CryptographicException("Invalid ASN.1 time value.", x);
			}
		}

		private static int ReadDigits(string text, ref int pos, int count)
		{
			if (pos + count > text.Length)
				throw new CryptographicException("Invalid ASN.1 time value.");

			int result = 0;
			for (int i = 0; i < count; i++)
			{
				char c = text[pos + i];
				if (c < '0' || c > '9')
					throw new CryptographicException("Invalid ASN.1 time value.");
				result = result * 10 + (c - '0');
			}
			pos += count;
			return result;
		}
	}
}
