/*
 * Gathers string, hex, number, date, base32 and stream text helpers in one static class, plus a
 * log writer that forwards messages to trace output. The base32 encoder and decoder share the
 * alphabet, mask, offset and padding fields at the bottom of the class, and they work in blocks of
 * five bytes and eight characters. The two stream methods cut text into fixed-size chunks whose
 * sizes come from the two constants. TRACE is defined so that the System.Diagnostics.Trace calls
 * in this file are compiled in, because those methods are conditional on that symbol.
 */
#define TRACE

using System;

namespace galnovex
{
	internal static class vsbil
	{
		/// <summary>
		/// Characters per chunk when enelj encodes a string onto a stream.
		/// </summary>
		internal const int xudgz = 2048;
		/// <summary>
		/// Bytes read per chunk when zlxng decodes a stream into a string.
		/// </summary>
		internal const int pbfyp = 4096;
		/// <summary>
		/// Writes character i to position last - i, so "abc" gives "cba". An empty string gives an
		/// empty string.
		/// </summary>
		public static string rceoa(this string value)
		{
			if (value == null)
				throw new System.ArgumentNullException("value");
			int last = value.Length - 1;
			char[] chars = new char[value.Length];
			for (int i = 0; i <= last; i++)
			{
				chars[last - i] = value[i];
			}

			return new string(chars);
		}

		public static int aktwk(string str, char value)
		{
			if (str == null)
				throw new System.ArgumentNullException("str", "String cannot be null.");

			return str.LastIndexOf(value);
		}

		public static int nzkht(string str, params char[] anyOf)
		{
			if (str == null)
				throw new System.ArgumentNullException("str", "String cannot be null.");

			return str.LastIndexOfAny(anyOf);
		}

		public static int xcika(string str, params char[] anyOf)
		{
			if (str == null)
				throw new System.ArgumentNullException("str", "String cannot be null.");

			return str.IndexOfAny(anyOf);
		}

		public static bool woimr(this string str, string value)
		{
			if (str == null)
				throw new System.ArgumentNullException("str", "String cannot be null.");

			return str.Contains(value);
		}

		/// <summary>
		/// Unlike woimr, which uses the ordinal String.Contains, this lets the caller choose the
		/// comparison. A match at any index, including 0, counts.
		/// </summary>
		public static bool pagrc(this string str, string value, System.StringComparison comparison)
		{
			if (str == null)
				throw new System.ArgumentNullException("str", "String cannot be null.");

			return str.IndexOf(value, comparison) >= 0;
		}

		public static bool osszu(string value)
		{
			return System.String.IsNullOrWhiteSpace(value);
		}

		/// <summary>
		/// With no arguments the format is returned untouched, so braces in it are never parsed and
		/// cannot throw. With arguments it formats in the invariant culture, whereas uowke always
		/// formats.
		/// </summary>
		public static string rkmhi(string format, params object[] args)
		{
			if (args == null || args.Length == 0)
				return format;

			return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
		}

		public static string bhikm(string separator, System.Collections.Generic.IEnumerable<string> values)
		{
			return System.String.Join(separator, values);
		}

		public static string yzdci<T>(string separator, System.Collections.Generic.IEnumerable<T> values)
		{
			return System.String.Join<T>(separator, values);
		}

		public static string uqowp(params string[] values)
		{
			if (values == null)
				throw new System.ArgumentNullException("values");

			return System.String.Concat(values);
		}

		/// <summary>
		/// Null values are skipped and the rest are formatted in the invariant culture, so
		/// labzj("a", null, 1.5) gives "a1.5" whatever the thread culture is.
		/// </summary>
		public static string labzj(params object[] values)
		{
			if (values == null)
				throw new System.ArgumentNullException("values");

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			foreach (object value in values)
			{
				if (value != null)
					builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}", value);
			}

			return builder.ToString();
		}

		public static string uowke(string format, params object[] args)
		{
			return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
		}

		public static string yaxws(string format, object arg0)
		{
			return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, format, arg0);
		}

		public static string qxubk(string format, object arg0, object arg1)
		{
			return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1);
		}

		public static string necsc(string format, object arg0, object arg1, object arg2)
		{
			return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2);
		}

		public static string hsnkk(string str, string oldValue, string newValue)
		{
			if (str == null)
				throw new System.ArgumentNullException("str", "String cannot be null.");

			return str.Replace(oldValue, newValue);
		}

		public static char sxnmb(char c)
		{
			return System.Char.ToLower(c, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static char elyoi(char c)
		{
			return System.Char.ToUpper(c, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Each pair of characters becomes one byte, with the first character as the high nibble,
		/// so "0aFF" gives 0x0A, 0xFF. Empty input yields an empty array. Odd length throws
		/// ArgumentException, and a non-hex character throws FormatException from GetHexValue
		/// naming its position.
		/// </summary>
		public static byte[] nhlwc(string data)
		{
			if (data == null)
				throw new System.ArgumentNullException("data", "String cannot be null.");
			if (data.Length == 0)
				return new byte[0];
			if (data.Length % 2 == 1)
				throw new System.ArgumentException("String has invalid length.", "data");

			byte[] result = new byte[data.Length / 2];
			int i = 0;
			int j = 0;
			while (i < result.Length)
			{
				result[i] = (byte)((GetHexValue(data, j) << 4) | GetHexValue(data, j + 1));
				i++;
				j += 2;
			}

			return result;
		}

		/// <summary>
		/// Accepts 0-9, a-f and A-F. index is the position in data and appears in the error
		/// message.
		/// </summary>
		private static int GetHexValue(string data, int index)
		{
			char c = data[index];
			if (c >= '0' && c <= '9')
				return c - '0';
			else if (c >= 'a' && c <= 'f')
				return (c - 'a') + 10;
			else if (c >= 'A' && c <= 'F')
				return (c - 'A') + 10;
			else
				throw new System.FormatException(yaxws("Character at position {0} is not a valid hexadecimal digit.", index));
		}

		/// <summary>
		/// Each byte is written with the "{0:x2}" format, giving two lowercase hex digits, so the
		/// output reads back through nhlwc. Null data fails at data.Length.
		/// </summary>
		public static string asoqq(byte[] data)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				wngmd.etnnp(builder, "{0:x2}", (object)data[i]);
			}

			return builder.ToString();
		}

		public static bool cguei(string s, out int result)
		{
			return System.Int32.TryParse(s, out result);
		}

		public static bool wnhyy(string s, out long result)
		{
			return System.Int64.TryParse(s, out result);
		}

		/// <summary>
		/// Parses with the current culture, unlike the invariant formatting helpers above.
		/// </summary>
		public static bool fmxzp(string s, out System.DateTime result)
		{
			return System.DateTime.TryParse(s, out result);
		}

		public static bool fhgfp<TEnum>(string value, bool ignoreCase, out TEnum result) where TEnum : struct
		{
			return System.Enum.TryParse<TEnum>(value, ignoreCase, out result);
		}

		/// <summary>
		/// Maps a zone abbreviation to its fixed offset from UTC, ignoring case, so "est" gives -5
		/// hours. Unlisted names throw rffyv, and a null zone fails on ToUpperInvariant.
		/// </summary>
		public static System.TimeSpan didhs(string zone)
		{
			switch (zone.ToUpperInvariant())
			{
				case "Z":
				case "UT":
				case "UTC":
				case "GMT":
					return System.TimeSpan.Zero;
				case "AST":
					return new System.TimeSpan(-4, 0, 0);
				case "ADT":
					return new System.TimeSpan(-3, 0, 0);
				case "EST":
					return new System.TimeSpan(-5, 0, 0);
				case "EDT":
					return new System.TimeSpan(-4, 0, 0);
				case "CST":
					return new System.TimeSpan(-6, 0, 0);
				case "CDT":
					return new System.TimeSpan(-5, 0, 0);
				case "MST":
					return new System.TimeSpan(-7, 0, 0);
				case "MDT":
					return new System.TimeSpan(-6, 0, 0);
				case "PST":
					return new System.TimeSpan(-8, 0, 0);
				case "PDT":
					return new System.TimeSpan(-7, 0, 0);
				default:
					throw new rffyv(yaxws("Unknown time zone ({0}).", zone));
			}
		}

		/// <summary>
		/// Accepts one or two hex digits, optionally after a "0x" or "0X" prefix, so "F", "ff" and
		/// "0x1A" succeed while "0x", "FFF" and "1x2" fail. The scan lets an x through only at
		/// index 1 after a leading 0. The length checks then keep the value within one byte before
		/// Convert.ToByte, which accepts the prefix with base 16.
		/// </summary>
		public static bool gaarc(string text, out byte value)
		{
			value = 0;
			if (text == null || text.Length == 0 || text.Length > 4)
				return false;

			bool hasPrefix = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if ((c < '0' || c > '9') && (c < 'a' || c > 'f') && (c < 'A' || c > 'F'))
				{
					if (i == 1)
					{
						if (c == 'x' || c == 'X')
						{
							if (text[0] == '0')
							{
								hasPrefix = true;
								continue;
							}
						}
					}

					return false;
				}
			}

			// With a prefix, the four-character limit already leaves at most two digits, so only a
			// bare "0x" needs rejecting.
			if (hasPrefix)
			{
				if (text.Length == 2)
					return false;
			}
			else if (text.Length > 2) return false;

			value = System.Convert.ToByte(text, 16);
			return true;
		}

		/// <summary>
		/// Uses the same scan as gaarc but allows up to eight hex digits, or ten characters with
		/// the prefix. Eight digits above 7FFFFFFF do not fail, because Convert.ToInt32 with base
		/// 16 reads them as two's complement, so "FFFFFFFF" yields -1.
		/// </summary>
		public static bool ekapp(string text, out int value)
		{
			value = 0;
			if (text == null || text.Length == 0 || text.Length > 10)
				return false;

			bool hasPrefix = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if ((c < '0' || c > '9') && (c < 'a' || c > 'f') && (c < 'A' || c > 'F'))
				{
					if (i == 1)
					{
						if (c == 'x' || c == 'X')
						{
							if (text[0] == '0')
							{
								hasPrefix = true;
								continue;
							}
						}
					}

					return false;
				}
			}

			if (hasPrefix)
			{
				if (text.Length == 2)
					return false;
			}
			else if (text.Length > 8)
				return false;

			try
			{
				value = System.Convert.ToInt32(text, 16);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Passes no options, so null data throws.
		/// </summary>
		public static string qsnlx(byte[] data)
		{
			return ervgr(data, vsbil.dsqdl.gnasb);
		}

		/// <summary>
		/// Null data throws unless zsivy is set, in which case the text "0" is returned, and smrst
		/// turns that back into null under the same flag. Data is read five bytes at a time. Each
		/// full block gives eight characters, and a short final read goes to EncodeLastBlock and
		/// ends the loop. An empty array gives an empty string.
		/// </summary>
		public static string ervgr(byte[] data, vsbil.dsqdl options)
		{
			if (data == null)
			{
				if ((options & vsbil.dsqdl.zsivy) == 0)
					throw new System.ArgumentNullException("data");

				return "0";
			}

			System.Text.StringBuilder output = new System.Text.StringBuilder();
			System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
			int count;
			byte[] buffer;
			while ((count = stream.Read(buffer = new byte[5], 0, buffer.Length)) != 0)
			{
				if (count != buffer.Length)
				{
					EncodeLastBlock(buffer, count, output);
					break;
				}

				EncodeBlock(buffer, output);
			}

			return output.ToString();
		}

		/// <summary>
		/// Packs the five bytes big-endian into the low 40 bits of a long. It then emits eight
		/// characters from the most significant end, each picked out by the Base32Masks entry of
		/// the same index together with a shift that starts at 35 and drops by 5.
		/// </summary>
		private static void EncodeBlock(byte[] block, System.Text.StringBuilder output)
		{
			long value = block[0];
			for (int i = 1; i < 5; i++)
			{
				value <<= 8;
				value += block[i];
			}

			int shift = 35;
			for (int j = 0; j < 8; j++)
			{
				int index = (int)((value & Base32Masks[j]) >> shift);
				output.Append(Base32Alphabet[index]);
				shift -= 5;
			}
		}

		/// <summary>
		/// Builds the same 40-bit value with the missing bytes as zero. It writes characters until
		/// at least count * 8 bits are covered and pads the rest with PaddingChar. Traced: 1 byte
		/// gives 2 characters and 6 pads, 2 bytes give 4 and 4, 3 bytes give 5 and 3, and 4 bytes
		/// give 7 and 1, which are exactly the pad positions DecodeBlock accepts.
		/// </summary>
		private static void EncodeLastBlock(byte[] block, int count, System.Text.StringBuilder output)
		{
			long value = 0;
			for (int i = 0; i < 5; i++)
			{
				if (i > 0)
					value <<= 8;
				if (i < count)
					value += block[i];
			}

			int bitCount = count << 3;
			int written = 0;
			int shift = 35;
			for (int j = 0; j < 8; j++)
			{
				if (written < bitCount)
				{
					int index = (int)((value & Base32Masks[j]) >> shift);
					output.Append(Base32Alphabet[index]);
					written += 5;
					shift -= 5;
				}
				else
					output.Append(PaddingChar);
			}
		}

		public static byte[] xlhig(string data)
		{
			return smrst(data, vsbil.dsqdl.gnasb);
		}

		/// <summary>
		/// Under zsivy, null returns ngigk.xvued and the single character "0" returns null,
		/// mirroring the "0" that ervgr writes for null; without the flag, both throw. Empty input
		/// returns ngigk.xvued. Any other single character, and any length that is not a multiple
		/// of eight, throws FormatException.
		/// </summary>
		public static byte[] smrst(string data, vsbil.dsqdl options)
		{
			if (data == null)
			{
				if ((options & vsbil.dsqdl.zsivy) == 0)
					throw new System.ArgumentNullException("data");

				return ngigk.xvued;
			}

			if (data.Length == 0)
				return ngigk.xvued;

			if (data.Length == 1)
			{
				if ((options & vsbil.dsqdl.zsivy) == 0)
					throw new System.FormatException("Data are not base32 encoded.");

				if (data[0] == '0')
					return null;
			}

			// length & 7 is the length mod 8, so 10 characters leave 2 and throw.
			if ((data.Length & 7) > 0)
				throw new System.FormatException("Data are not base32 encoded.");

			// output is passed by ref, so each DecodeBlock call appends into this same variable
			// rather than into a copy, and azwms then produces the result from it.
			bxvus<byte, pwoes<byte>> output = dvpkv.viiwn<byte>(8);
			twqcv<char> chars = new twqcv<char>(data.ToCharArray());
			for (int i = 0; i < data.Length; i += 8)
			{
				DecodeBlock(chars.Slice(i, 8), ref output);
			}

			return output.azwms();
		}

		/// <summary>
		/// The result of eywgy for PaddingChar sets how many bytes the block holds: -1 gives 5, and
		/// 2, 4, 5 and 7 give 1 to 4, matching EncodeLastBlock, while any other value throws. All
		/// eight characters are shifted in five bits each: letters less LetterOffset, digits less
		/// DigitOffset, and padding adds nothing. byteCount bytes are then taken from the top of
		/// the 40-bit value, starting at shift 32.
		/// </summary>
		private static void DecodeBlock(twqcv<char> block, ref bxvus<byte, pwoes<byte>> output)
		{
			long value = 0;
			int paddingIndex = block.eywgy(PaddingChar);
			int byteCount;
			switch (paddingIndex)
			{
				case -1:
					byteCount = 5;
					break;
				case 2:
					byteCount = 1;
					break;
				case 4:
					byteCount = 2;
					break;
				case 5:
					byteCount = 3;
					break;
				case 7:
					byteCount = 4;
					break;
				default:
					throw new System.FormatException("Padding does not match base32 encoding.");
			}

			int i;
			for (i = 0; i < block.vczol; i++)
			{
				if (i > 0)
					value <<= 5;
				if (System.Char.IsLetter(block[i]))
					value += block[i] - LetterOffset;
				else if (System.Char.IsDigit(block[i]))
					value += block[i] - DigitOffset;
			}

			int shift = 32;
			for (int j = 0; j < byteCount; j++)
			{
				output.nfvgm((byte)((value >> shift) & 0xff));
				shift -= 8;
			}
		}

		/// <summary>
		/// Accepts only ASCII letters, unlike Char.IsLetter, which DecodeBlock uses and which also
		/// accepts other Unicode letters.
		/// </summary>
		public static bool eqkxt(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
		}

		public static bool ueear(char c)
		{
			return c >= '0' && c <= '9';
		}

		public static bool ouxzn(char c)
		{
			return eqkxt(c) || ueear(c);
		}

		/// <summary>
		/// Empty text returns false here, because gmdbw would throw for start 0 on an empty string.
		/// </summary>
		public static bool ojnzg(string text)
		{
			if (text == null)
				throw new System.ArgumentNullException("text");
			if (text.Length == 0)
				return false;

			return gmdbw(text, 0, text.Length);
		}

		/// <summary>
		/// start must index an existing character, so empty text throws even with count 0, while a
		/// zero count on non-empty text returns true. For example, ("ab12", 2, 2) checks "12" and
		/// returns true.
		/// </summary>
		public static bool gmdbw(string text, int start, int count)
		{
			if (text == null)
				throw new System.ArgumentNullException("text");
			if (start < 0 || start >= text.Length)
				throw new System.ArgumentException("start");
			if (count < 0 || start + count > text.Length)
				throw new System.ArgumentException("count");

			for (int i = 0; i < count; i++)
			{
				if (!ueear(text[start++]))
					return false;
			}

			return true;
		}

		/// <summary>
		/// An empty string returns true, since no character fails the ASCII letter-or-digit test.
		/// </summary>
		public static bool tgkeu(string text)
		{
			if (text == null)
				throw new System.ArgumentNullException("text");

			for (int i = 0; i < text.Length; i++)
			{
				if (!ouxzn(text[i]))
					return false;
			}

			return true;
		}

		/// <summary>
		/// A null or empty allowed list falls back to tgkeu. Otherwise each character must be an
		/// ASCII letter or digit or appear in allowed, so prsvl("a-b", '-') is true.
		/// </summary>
		public static bool prsvl(string text, params char[] allowed)
		{
			if (text == null)
				throw new System.ArgumentNullException("text");

			if (allowed == null || allowed.Length == 0)
				return tgkeu(text);

			for (int i = 0; i < text.Length; i++)
			{
				if (!ouxzn(text[i]) && System.Array.IndexOf(allowed, text[i]) < 0)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the stream to its end in pbfyp-byte chunks through one Decoder. The Decoder keeps
		/// state between calls, so a multi-byte character split across two reads is joined. The
		/// char buffer is sized by GetMaxCharCount for a full chunk, and decoding errors are
		/// rethrown as InvalidOperationException with the original exception attached.
		/// </summary>
		internal static string zlxng(System.IO.Stream input, System.Text.Encoding encoding)
		{
			if (input == null)
				throw new System.ArgumentNullException("input");

			if (encoding == null)
				throw new System.ArgumentNullException("encoding");

			System.Text.Decoder decoder = encoding.GetDecoder();
			System.Text.StringBuilder output = new System.Text.StringBuilder();

			byte[] inputBytes = new byte[pbfyp];
			char[] outputChars = new char[encoding.GetMaxCharCount(pbfyp)];

			int count;
			while ((count = input.Read(inputBytes, 0, inputBytes.Length)) > 0)
			{
				int charCount;
				try
				{
					charCount = decoder.GetChars(inputBytes, 0, count, outputChars, 0);
				}
				catch (System.Text.DecoderFallbackException ex)
				{
					throw new System.InvalidOperationException("Unable to decode string. " + ex.Message, ex);
				}

				output.Append(outputChars, 0, charCount);
			}

			return output.ToString();
		}

		/// <summary>
		/// Copies the string in chunks of up to xudgz characters and encodes each one with the same
		/// Encoder, with flush set to false, so a surrogate pair split between chunks is held over.
		/// Output bytes are sized by GetMaxByteCount for a full chunk. An empty string writes
		/// nothing, and encoding errors surface as InvalidOperationException.
		/// </summary>
		public static void enelj(string data, System.IO.Stream output, System.Text.Encoding encoding)
		{
			if (data == null)
				throw new System.ArgumentNullException("data");

			if (encoding == null)
				throw new System.ArgumentNullException("encoding");

			if (output == null)
				throw new System.ArgumentNullException("output");

			System.Text.Encoder encoder = encoding.GetEncoder();

			byte[] outputBytes = new byte[encoding.GetMaxByteCount(xudgz)];
			char[] inputChars = new char[xudgz];

			int offset = 0;

			int i;
			int count;
			while ((count = System.Math.Min(xudgz, data.Length - offset)) > 0)
			{
				for (i = 0; i < count; i++)
				{
					inputChars[i] = data[offset];
					offset++;
				}

				int byteCount;
				try
				{
					byteCount = encoder.GetBytes(inputChars, 0, count, outputBytes, 0, false);
				}
				catch (System.Text.EncoderFallbackException ex)
				{
					throw new System.InvalidOperationException("Unable to encode string. " + ex.Message, ex);
				}

				output.Write(outputBytes, 0, byteCount);
			}
		}

		/// <summary>
		/// Uses the static String.Equals, so a null value compares equal to null instead of
		/// throwing.
		/// </summary>
		public static bool zmdro(this string value, string other)
		{
			return System.String.Equals(value, other, System.StringComparison.Ordinal);
		}

		/// <summary>
		/// Ordinal and case-insensitive, so "ABC" and "abc" match, and two nulls are equal.
		/// </summary>
		public static bool jlddl(this string value, string other)
		{
			return System.String.Equals(value, other, System.StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The indexes computed in EncodeBlock and EncodeLastBlock select from this array, and its
		/// final entry matches PaddingChar.
		/// </summary>
		private static readonly char[] Base32Alphabet = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', '2', '3', '4', '5', '6', '7', '=' };
		/// <summary>
		/// Paired by index with the shifts in both encoders, so changing an entry changes which
		/// bits become each character.
		/// </summary>
		private static readonly long[] Base32Masks = new long[] { 1065151889408, 33285996544, 1040187392, 32505856, 1015808, 31744, 992, 31 };
		/// <summary>
		/// Subtracted from letter and digit characters in DecodeBlock to recover alphabet indexes,
		/// so both must stay in step with Base32Alphabet.
		/// </summary>
		private static int LetterOffset = 65;
		private static int DigitOffset = 24;
		private static char PaddingChar = '=';

		/// <summary>
		/// Options for the base32 methods: zsivy lets null round-trip as the text "0", and gnasb
		/// means no options.
		/// </summary>
		[System.Flags]
		public enum dsqdl
		{
			gnasb = 0,
			zsivy = 1
		}
	}
}

namespace Rebex
{
	/// <summary>
	/// Sends each message to System.Diagnostics.Trace, and the parameterless constructor defaults
	/// to LogLevel.Info.
	/// </summary>
	internal class TraceLogWriter : LogWriterBase
	{
		public TraceLogWriter() : this(LogLevel.Info)
		{
		}

		public TraceLogWriter(LogLevel level)
		{
			Level = level;
		}

		protected override bool IsClosed
		{
			get { return isClosed; }
		}

		/// <summary>
		/// The isClosed flag makes repeated Dispose calls do nothing. The trace is flushed before
		/// base disposal, and the flag is set last.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!IsClosed)
			{
				System.Diagnostics.Trace.Flush();
				base.Dispose(disposing);
				isClosed = true;
			}
		}

		/// <summary>
		/// Writes after disposal throw ObjectDisposedException. Trace.Write adds no line break, so
		/// each message must carry its own.
		/// </summary>
		protected override void WriteMessage(string message)
		{
			if (IsClosed)
				throw new System.ObjectDisposedException(GetType().Name);

			System.Diagnostics.Trace.Write(message);
		}

		private bool isClosed;
	}
}
