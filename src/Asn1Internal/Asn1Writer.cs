using System;
using System.IO;
using Rebex.Internal;

namespace Asn1Internal
{
	/// <summary>
	/// Writes DER encoded ASN.1 elements into a growing buffer. Constructed elements are built in
	/// a nested writer first, so that their definite length is known before the header is written.
	/// </summary>
	internal class Asn1Writer
	{
		private readonly MemoryStream output;

		public Asn1Writer()
		{
			this.output = new MemoryStream();
		}

		/// <summary>
		/// Encodes an object into a new byte array.
		/// </summary>
		public static byte[] Encode(IAsn1Object value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			Asn1Writer writer = new Asn1Writer();
			value.Encode(writer);
			return writer.ToArray();
		}

		/// <summary>
		/// Returns the bytes written so far.
		/// </summary>
		public byte[] ToArray()
		{
			return this.output.ToArray();
		}

		/// <summary>
		/// Writes a SEQUENCE holding the given objects in order. Null items are left out.
		/// </summary>
		public void WriteSequence(IAsn1Object[] items)
		{
			WriteConstructed(Asn1Tag.Sequence, items);
		}

		/// <summary>
		/// Writes a constructed element with a universal tag holding the given objects.
		/// </summary>
		private void WriteConstructed(Asn1Tag tag, IAsn1Object[] items)
		{
			if (items == null)
				throw new ArgumentNullException("items");

			Asn1Writer inner = new Asn1Writer();
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] != null)
					items[i].Encode(inner);
			}

			byte[] content = inner.ToArray();
			WriteHeader(GetUniversalIdentifier(tag, true), content.Length);
			this.output.Write(content, 0, content.Length);
		}

		/// <summary>
		/// Writes a primitive element with a universal tag and the given contents.
		/// </summary>
		public void WritePrimitive(Asn1Tag tag, byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0 || count < 0 || offset > buffer.Length - count)
				throw new ArgumentOutOfRangeException("count");

			WriteHeader(GetUniversalIdentifier(tag, false), count);
			this.output.Write(buffer, offset, count);
		}

		/// <summary>
		/// Writes bytes that already hold complete encoded elements.
		/// </summary>
		public void WriteRaw(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0 || count < 0 || offset > buffer.Length - count)
				throw new ArgumentOutOfRangeException("count");

			this.output.Write(buffer, offset, count);
		}

		/// <summary>
		/// Builds identifier octets. The tag gives the class (Application, ContextSpecific or
		/// Private, or a universal tag), and the number is the tag number within that class. Tag
		/// numbers of 31 and more take the long form of base-128 digits.
		/// </summary>
		public static byte[] GetIdentifier(Asn1Tag tag, bool constructed, int number)
		{
			if (number < 0)
				throw new ArgumentOutOfRangeException("number");

			int first;
			switch (tag)
			{
				case Asn1Tag.Application:
					first = 0x40;
					break;
				case Asn1Tag.ContextSpecific:
					first = 0x80;
					break;
				case Asn1Tag.Private:
					first = 0xC0;
					break;
				default:
					if ((int)tag < 0)
						throw new ArgumentException("No ASN.1 tag class: " + tag + ".", "tag");
					first = 0;
					break;
			}

			if (constructed)
				first |= 0x20;

			if (number < 0x1F)
				return new byte[] { (byte)(first | number) };

			int count = 1;
			while ((number >> (7 * count)) != 0)
				count++;

			byte[] result = new byte[count + 1];
			result[0] = (byte)(first | 0x1F);
			for (int i = 0; i < count; i++)
			{
				int digit = (number >> (7 * (count - 1 - i))) & 0x7F;
				result[i + 1] = (byte)(i < count - 1 ? digit | 0x80 : digit);
			}
			return result;
		}

		/// <summary>
		/// Returns a copy of a complete element encoding whose identifier octets are replaced by
		/// those of the given tag class and number, keeping the constructed bit. This is how an
		/// implicitly tagged element is written.
		/// </summary>
		public static byte[] ReplaceTag(byte[] encoded, Asn1Tag tagClass, int number)
		{
			if (encoded == null || encoded.Length < 2)
				throw new ArgumentException("No complete ASN.1 element.", "encoded");

			int identifierLength = 1;
			if ((encoded[0] & 0x1F) == 0x1F)
			{
				while (identifierLength < encoded.Length && (encoded[identifierLength] & 0x80) != 0)
					identifierLength++;
				identifierLength++;
			}

			byte[] identifier = GetIdentifier(tagClass, (encoded[0] & 0x20) != 0, number);
			byte[] result = new byte[identifier.Length + encoded.Length - identifierLength];
			Buffer.BlockCopy(identifier, 0, result, 0, identifier.Length);
			Buffer.BlockCopy(encoded, identifierLength, result, identifier.Length, encoded.Length - identifierLength);
			return result;
		}

		private static int GetUniversalIdentifier(Asn1Tag tag, bool constructed)
		{
			int number = (int)tag;
			if (number < 0 || number >= 0x1F)
				throw new ArgumentException("Not a universal ASN.1 tag: " + tag + ".", "tag");

			return constructed ? number | 0x20 : number;
		}

		/// <summary>
		/// Writes an element from its identifier octets, as read from encoded data, and its
		/// contents.
		/// </summary>
		public void WriteElement(byte[] identifier, byte[] content)
		{
			if (identifier == null || identifier.Length == 0)
				throw new ArgumentNullException("identifier");
			if (content == null)
				throw new ArgumentNullException("content");

			this.output.Write(identifier, 0, identifier.Length);
			WriteLength(content.Length);
			this.output.Write(content, 0, content.Length);
		}

		private void WriteHeader(int identifier, int length)
		{
			this.output.WriteByte((byte)identifier);
			WriteLength(length);
		}

		/// <summary>
		/// Writes a definite length in the shortest DER form: one byte below 128, otherwise
		/// 0x80 plus the count of the big-endian length bytes that follow.
		/// </summary>
		private void WriteLength(int length)
		{
			if (length < 0x80)
			{
				this.output.WriteByte((byte)length);
				return;
			}

			int count = 1;
			while ((length >> (8 * count)) != 0 && count < 4)
				count++;

			this.output.WriteByte((byte)(0x80 | count));
			for (int i = count - 1; i >= 0; i--)
				this.output.WriteByte((byte)(length >> (8 * i)));
		}
	}
}
