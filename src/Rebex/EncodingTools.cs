using System;
using System.Text;

namespace Rebex
{
	/// <summary>
	/// Text encodings shared by the library.
	/// </summary>
	internal static class EncodingTools
	{
		static EncodingTools()
		{
			// Makes the code-page encodings (windows-1252 and others) available on .NET.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		/// <summary>
		/// Gets the ASCII encoding.
		/// </summary>
		public static Encoding ASCII
		{
			get { return Encoding.ASCII; }
		}

		/// <summary>
		/// Gets the UTF-8 encoding without a byte order mark.
		/// </summary>
		public static Encoding UTF8
		{
			get { return Utf8; }
		}

		private static readonly Encoding Utf8 = new UTF8Encoding(false);

		/// <summary>
		/// Gets the encoding with the given name.
		/// </summary>
		public static Encoding GetEncoding(string name)
		{
			return Encoding.GetEncoding(name);
		}

		/// <summary>
		/// Decodes text leniently: bytes that are invalid in the encoding become replacement
		/// characters instead of raising an error.
		/// </summary>
		public static string kfvcj(Encoding encoding, byte[] buffer, int index, int count)
		{
			Encoding lenient = Encoding.GetEncoding(encoding.CodePage, EncoderFallback.ReplacementFallback, DecoderFallback.ReplacementFallback);
			return lenient.GetString(buffer, index, count);
		}
	}
}
