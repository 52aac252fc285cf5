/*
 * Holds shared constants: a UTC Unix epoch, a Windows-1252 encoding obtained through Rebex, and
 * three enumerations with explicit numeric values.
 */
using System;
using System.Text;
using Rebex;

namespace TinyWebServer
{
	internal class SharedConstants
	{
		/// <summary>
		/// Marked Utc, so UnixEpoch.AddSeconds(60) yields 00:01:00 UTC with Utc kind.
		/// </summary>
		internal static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		internal static readonly Encoding Windows1252 = EncodingTools.GetEncoding("windows-1252");

		/// <summary>
		/// Each member is a separate bit, so values combine: Flag1 | Flag4 is 0x09.
		/// </summary>
		[Flags]
		internal enum OptionFlags
		{
			None = 0x00,
			Flag1 = 0x01,
			Flag2 = 0x02,
			Flag3 = 0x04,
			Flag4 = 0x08,
			Flag5 = 0x10
		}

		internal enum Kind
		{
			Kind0 = 0x00,
			Kind1 = 0x01,
			Kind2 = 0x02,
			Kind3 = 0x03,
			Kind4 = 0x04,
			Kind5 = 0x05,
			Kind6 = 0x06,
			Kind7 = 0x07
		}

		internal enum Code
		{
			Code0 = 0x00,
			Code1 = 0x01,
			Code2 = 0x02,
			Code3 = 0x03,
			Code4 = 0x04,
			Code5 = 0x05,
			Code6 = 0x06,
			Code7 = 0x07,
			Code8 = 0x08,
			Code9 = 0x09,
			Code10 = 0x0a,
			Code11 = 0x0b,
			Code12 = 0x0c,
			Code13 = 0x0d,
			/// <summary>
			/// Lies outside the contiguous 0x00–0x0d range.
			/// </summary>
			Unspecified = 0xff
		}
	}
}
