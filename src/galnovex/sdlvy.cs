/*
 * PEM helpers: ihgrq writes data as Base64 text in lines of 64 characters (RFC 7468).
 */
using System;
using System.IO;

namespace galnovex
{
	internal static class sdlvy
	{
		private const int LineLength = 64;

		public static void ihgrq(TextWriter writer, byte[] data)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (data == null)
				throw new ArgumentNullException("data");

			string text = Convert.ToBase64String(data);
			for (int i = 0; i < text.Length; i += LineLength)
				writer.WriteLine(text.Substring(i, Math.Min(LineLength, text.Length - i)));
		}
	}
}
