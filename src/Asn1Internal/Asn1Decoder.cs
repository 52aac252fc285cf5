using System;
using System.Security.Cryptography;
using Rebex.Internal;

namespace Asn1Internal
{
	/// <summary>
	/// Decodes BER or DER encoded data into a tree of <see cref="IAsn1Object"/> receivers.
	/// </summary>
	internal static class Asn1Decoder
	{
		/// <summary>
		/// Added to the tag number of a context-specific element to form the index given to
		/// <see cref="IAsn1Object.GetChild"/>.
		/// </summary>
		public const int ContextSpecificIndex = 0x10000;

		/// <summary>
		/// Added to the tag number of an application element to form the index.
		/// </summary>
		public const int ApplicationIndex = 0x20000;

		/// <summary>
		/// Added to the tag number of a private element to form the index.
		/// </summary>
		public const int PrivateIndex = 0x30000;

		private const int MaxDepth = 64;

		/// <summary>
		/// Checks that an element's tag is the expected one. An implicitly tagged element
		/// (context-specific) is accepted in place of any tag. SEQUENCE and SET must be
		/// constructed; INTEGER, NULL, BOOLEAN, ENUMERATED and OBJECT IDENTIFIER must be
		/// primitive.
		/// </summary>
		/// <exception cref="CryptographicException">The tag does not match.</exception>
		public static void CheckTag(Asn1Tag expected, Asn1Tag tag, bool constructed)
		{
			if (expected == Asn1Tag.Any)
				return;

			if (tag != expected && tag != Asn1Tag.ContextSpecific)
				throw new CryptographicException("Unexpected ASN.1 tag " + tag + " where " + expected + " was expected.");

			switch (expected)
			{
				case Asn1Tag.Sequence:
				case Asn1Tag.Set:
					if (!constructed)
						throw new CryptographicException("ASN.1 " + expected + " must be constructed.");
					break;
				case Asn1Tag.Boolean:
				case Asn1Tag.Integer:
				case Asn1Tag.Null:
				case Asn1Tag.ObjectIdentifier:
				case Asn1Tag.Enumerated:
					if (constructed)
						throw new CryptographicException("ASN.1 " + expected + " must be primitive.");
					break;
			}
		}

		/// <summary>
		/// Decodes a buffer that holds exactly one element into the given object.
		/// </summary>
		public static void Decode(IAsn1Object target, byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			DecodeRange(target, data, 0, data.Length);
		}

		/// <summary>
		/// Decodes the part of a buffer that holds exactly one element into the given object.
		/// </summary>
		/// <exception cref="CryptographicException">The data is not a single well-formed element.</exception>
		public static void DecodeRange(IAsn1Object target, byte[] data, int offset, int length)
		{
			if (target == null)
				throw new ArgumentNullException("target");
			if (data == null)
				throw new ArgumentNullException("data");
			if (offset < 0 || length < 0 || offset > data.Length - length)
				throw new ArgumentOutOfRangeException("length");

			int end = offset + length;
			int pos = offset;
			Asn1Tag tag;
			bool constructed;
			int index;
			int contentLength;
			ReadHeader(data, ref pos, end, out tag, out constructed, out index, out contentLength);
			pos = DecodeContent(target, data, pos, end, tag, constructed, index >= ContextSpecificIndex ? index : 0, contentLength, 0);
			if (pos != end)
				throw new CryptographicException("Unexpected data after the ASN.1 element.");
		}

		/// <summary>
		/// Reads the identifier and length octets of an element. For a universal tag the index
		/// is the tag number; otherwise it is the class offset plus the tag number. The length is
		/// -1 for the indefinite form.
		/// </summary>
		internal static void ReadHeader(byte[] data, ref int pos, int end, out Asn1Tag tag, out bool constructed, out int index, out int length)
		{
			if (pos >= end)
				throw new CryptographicException("ASN.1 data is truncated.");

			int identifier = data[pos++];
			constructed = (identifier & 0x20) != 0;
			int number = identifier & 0x1F;
			if (number == 0x1F)
			{
				number = 0;
				int b;
				do
				{
					if (pos >= end)
						throw new CryptographicException("ASN.1 tag is truncated.");
					if (number > (int.MaxValue >> 7) || number > 0xFFFF)
						throw new CryptographicException("ASN.1 tag number is too large.");
					b = data[pos++];
					number = (number << 7) | (b & 0x7F);
				} while ((b & 0x80) != 0);
			}

			switch (identifier >> 6)
			{
				case 0:
					tag = (Asn1Tag)number;
					index = number;
					break;
				case 1:
					tag = Asn1Tag.Application;
					index = ApplicationIndex + number;
					break;
				case 2:
					tag = Asn1Tag.ContextSpecific;
					index = ContextSpecificIndex + number;
					break;
				default:
					tag = Asn1Tag.Private;
					index = PrivateIndex + number;
					break;
			}

			if (pos >= end)
				throw new CryptographicException("ASN.1 length is truncated.");

			int first = data[pos++];
			if (first < 0x80)
			{
				length = first;
			}
			else if (first == 0x80)
			{
				if (!constructed)
					throw new CryptographicException("Indefinite length is only allowed for constructed ASN.1 elements.");
				length = -1;
			}
			else
			{
				int count = first & 0x7F;
				if (count > 4 || pos > end - count)
					throw new CryptographicException("Invalid ASN.1 length.");
				long value = 0;
				for (int i = 0; i < count; i++)
					value = (value << 8) | data[pos++];
				if (value > int.MaxValue)
					throw new CryptographicException("Invalid ASN.1 length.");
				length = (int)value;
			}

			if (length > end - pos)
				throw new CryptographicException("ASN.1 element is truncated.");
		}

		/// <summary>
		/// Feeds the contents of one element, whose header has been read, to its receiver and
		/// returns the position after the element. The index is the one the parent's GetChild
		/// got; for the outermost element it is 0, or the class offset plus the tag number for a
		/// tagged element.
		/// </summary>
		private static int DecodeContent(IAsn1Object target, byte[] data, int pos, int end, Asn1Tag tag, bool constructed, int index, int length, int depth)
		{
			if (depth > MaxDepth)
				throw new CryptographicException("ASN.1 data is nested too deeply.");

			target.Initialize(tag, constructed, index);

			if (!constructed)
			{
				target.AppendData(data, pos, length);
				pos += length;
			}
			else
			{
				bool indefinite = length < 0;
				int limit = indefinite ? end : pos + length;
				int position = 0;
				while (true)
				{
					if (indefinite)
					{
						if (limit - pos >= 2 && data[pos] == 0 && data[pos + 1] == 0)
						{
							pos += 2;
							break;
						}
					}
					else if (pos == limit)
					{
						break;
					}

					Asn1Tag childTag;
					bool childConstructed;
					int childIndex;
					int childLength;
					ReadHeader(data, ref pos, limit, out childTag, out childConstructed, out childIndex, out childLength);

					int index2 = childIndex >= ContextSpecificIndex ? childIndex : position;
					IAsn1Object child = target.GetChild(childTag, childConstructed, index2);
					if (child != null)
						pos = DecodeContent(child, data, pos, limit, childTag, childConstructed, index2, childLength, depth + 1);
					else
						pos = Skip(data, pos, limit, childLength);

					position++;
				}
			}

			target.Finish();
			return pos;
		}

		/// <summary>
		/// Skips the contents of an element nobody receives and returns the position after it.
		/// </summary>
		private static int Skip(byte[] data, int pos, int end, int length)
		{
			if (length >= 0)
				return pos + length;

			// Indefinite length: skip nested elements up to the end-of-contents octets.
			while (true)
			{
				if (end - pos >= 2 && data[pos] == 0 && data[pos + 1] == 0)
					return pos + 2;

				Asn1Tag tag;
				bool constructed;
				int index;
				int childLength;
				ReadHeader(data, ref pos, end, out tag, out constructed, out index, out childLength);
				pos = Skip(data, pos, end, childLength);
			}
		}
	}
}
