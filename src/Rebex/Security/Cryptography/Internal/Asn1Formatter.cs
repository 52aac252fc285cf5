/*
 * Builds the DER encoding of an element in one array: a single identifier byte from its Tag, a
 * short or long-form definite length, then a copy of its Content.
 */
using System;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Writes an <see cref="Rebex.Security.Cryptography.Asn1"/> element in DER: tag, definite length, content.
	/// </summary>
	internal static class Asn1Formatter
	{
		public static byte[] Format(Rebex.Security.Cryptography.Asn1 element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			byte[] content = element.Content;
			int length = content.Length;
			int lengthBytes = 0;
			// Example: 300 content bytes give lengthBytes 2, so the length is written 0x82 0x01
			// 0x2C.
			if (length > 0x7F)
			{
				for (int v = length; v > 0; v >>= 8)
					lengthBytes++;
			}

			byte[] output = new byte[2 + lengthBytes + length];
			output[0] = element.Tag;
			if (lengthBytes == 0)
			{
				output[1] = (byte)length;
			}
			else
			{
				output[1] = (byte)(0x80 | lengthBytes);
				for (int i = 0; i < lengthBytes; i++)
					output[2 + i] = (byte)(length >> (8 * (lengthBytes - 1 - i)));
			}
			Array.Copy(content, 0, output, 2 + lengthBytes, length);
			return output;
		}
	}
}
