using System;
using System.Security.Cryptography;
using System.Text;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// An ASN.1 character string of one of the string types, such as IA5String or UTF8String.
	/// </summary>
	internal class Asn1String : ICryptoCollectionItem
	{
		private Asn1Tag tag;
		private Encoding encoding;
		private string text;
		private System.IO.MemoryStream content;

		public Asn1String()
		{
		}

		/// <summary>
		/// Creates a string of the given type whose characters are written with the given encoding.
		/// </summary>
		public Asn1String(Asn1Tag tag, Encoding encoding, string value)
		{
			if (encoding == null)
				throw new ArgumentNullException("encoding");
			if (value == null)
				throw new ArgumentNullException("value");
			if (!IsStringTag(tag))
				throw new ArgumentException("Not an ASN.1 string type: " + tag + ".", "tag");

			this.tag = tag;
			this.encoding = encoding;
			this.text = value;
		}

		/// <summary>
		/// Gets the text, or null before one has been set or decoded.
		/// </summary>
		public string Text
		{
			get { return this.text; }
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			if (!IsStringTag(expectedTag))
				throw new CryptographicException("Unexpected ASN.1 tag " + expectedTag + " where a string was expected.");
			if (isCriticalTag)
				throw new CryptographicException("Constructed ASN.1 strings are not supported.");

			this.tag = expectedTag;
			this.encoding = GetEncoding(expectedTag);
			this.text = null;
			this.content = new System.IO.MemoryStream();
		}

		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return null;
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
			this.content.Write(buffer, offset, length);
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			try
			{
				this.text = this.encoding.GetString(this.content.ToArray());
			}
			catch (DecoderFallbackException ex)
			{
				throw new CryptographicException("Invalid characters in an ASN.1 string.", ex);
			}
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			if (this.text == null)
				throw new CryptographicException("The string has no value.");

			byte[] data = this.encoding.GetBytes(this.text);
			writer.Output.WritePrimitive((Rebex.Internal.Asn1Tag)(int)this.tag, data, 0, data.Length);
		}

		private static bool IsStringTag(Asn1Tag tag)
		{
			switch (tag)
			{
				case Asn1Tag.Utf8String:
				case Asn1Tag.PrintableString:
				case Asn1Tag.T61String:
				case Asn1Tag.IA5String:
				case Asn1Tag.VisibleString:
				case Asn1Tag.UniversalString:
				case Asn1Tag.BmpString:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Picks the decoding of a string type: UTF-8, UTF-16 and UTF-32 (big-endian) for the
		/// Unicode types, Latin-1 for T61String and strict ASCII for the rest.
		/// </summary>
		private static Encoding GetEncoding(Asn1Tag tag)
		{
			switch (tag)
			{
				case Asn1Tag.Utf8String:
					return new UTF8Encoding(false, true);
				case Asn1Tag.BmpString:
					return new UnicodeEncoding(true, false, true);
				case Asn1Tag.UniversalString:
					return new UTF32Encoding(true, false, true);
				case Asn1Tag.T61String:
					return Encoding.Latin1;
				default:
					return Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
			}
		}
	}
}
