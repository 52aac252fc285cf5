using System;
using System.IO;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// BER/DER decoder that fills an owhmv node tree. Bytes are written to it as to a stream and
	/// decoded when it is closed; euagg and teekj decode a buffer at once. For each element the
	/// node receives mukxj with its type, constructed flag and index, then either izzcn with the
	/// contents of a primitive element or, for each child of a constructed one, tbfyx, which hands
	/// out the child's node (null skips the child); bcyuv ends the element.
	/// A universal child is given its position among the children as index and its tag number as
	/// type; any other child is given the index (class bits shl 9) | tag number, 65536 + n for a
	/// context-specific [n], and the same value as type, which lies above the universal types.
	/// </summary>
	internal class kpdfr : Stream
	{
		private readonly owhmv root;
		private MemoryStream buffer;

		/// <summary>
		/// Creates a decoder that fills the given node with the bytes written to it.
		/// </summary>
		public kpdfr(owhmv root)
		{
			if (root == null)
				throw new ArgumentNullException("root");
			this.root = root;
			this.buffer = new MemoryStream();
		}

		/// <summary>
		/// Decodes a whole buffer holding one element into the node.
		/// </summary>
		public static void euagg(owhmv node, byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			teekj(node, data, 0, data.Length);
		}

		/// <summary>
		/// Decodes a part of a buffer holding exactly one element into the node.
		/// </summary>
		public static void teekj(owhmv node, byte[] data, int offset, int count)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			if (data == null)
				throw new ArgumentNullException("data");
			if (offset < 0 || count < 0 || offset > data.Length - count)
				throw new ArgumentOutOfRangeException("count");

			int end = offset + count;
			int position = offset;
			int tag;
			bool constructed;
			int number;
			int length;
			ReadHeader(data, ref position, end, out tag, out constructed, out number, out length);

			bool universal = (tag & 0xC0) == 0;
			int index = universal ? 0 : TagIndex(tag, number);
			impwc type = universal ? (impwc)number : (impwc)index;

			int elementEnd = ReadElement(node, type, constructed, index, data, position, end, length);
			if (elementEnd != end)
				throw new CryptographicException("Unexpected data after the ASN.1 element.");
		}

		/// <summary>
		/// Checks the type and the constructed flag of an element against the expected type.
		/// </summary>
		public static void jrjjg(impwc expected, impwc actual, bool constructed)
		{
			switch (expected)
			{
				case impwc.pwzve:
					return;

				case impwc.zuhkj:
					if (!constructed && IsStringType(actual))
						return;
					break;

				case impwc.nrdnv:
				case impwc.dpgtd:
					if (constructed && actual == expected)
						return;
					break;

				default:
					if (!constructed && actual == expected)
						return;
					break;
			}

			throw new CryptographicException("Unexpected ASN.1 element type.");
		}

		private static bool IsStringType(impwc type)
		{
			switch ((int)type)
			{
				case 12: // UTF8String
				case 18: // NumericString
				case 19: // PrintableString
				case 20: // TeletexString
				case 21: // VideotexString
				case 22: // IA5String
				case 25: // GraphicString
				case 26: // VisibleString
				case 27: // GeneralString
				case 28: // UniversalString
				case 30: // BMPString
					return true;
				default:
					return false;
			}
		}

		private static int TagIndex(int tag, int number)
		{
			return ((tag & 0xC0) << 9) | number;
		}

		/// <summary>
		/// Reads an element whose header ends at position and returns the offset after it.
		/// A length of -1 stands for the indefinite form.
		/// </summary>
		private static int ReadElement(owhmv node, impwc type, bool constructed, int index, byte[] data, int position, int end, int length)
		{
			node.mukxj(type, constructed, index);

			int contentEnd = length < 0 ? end : position + length;

			if (!constructed)
			{
				if (length < 0)
					throw new CryptographicException("Invalid ASN.1 length.");
				node.izzcn(data, position, length);
				node.bcyuv();
				return contentEnd;
			}

			int childPosition = 0;
			while (true)
			{
				if (length < 0)
				{
					if (position + 2 > end)
						throw new CryptographicException("Unexpected end of ASN.1 data.");
					if (data[position] == 0 && data[position + 1] == 0)
					{
						position += 2;
						break;
					}
				}
				else if (position >= contentEnd)
				{
					break;
				}

				int tag;
				bool childConstructed;
				int number;
				int childLength;
				ReadHeader(data, ref position, contentEnd, out tag, out childConstructed, out number, out childLength);

				bool universal = (tag & 0xC0) == 0;
				int childIndex = universal ? childPosition : TagIndex(tag, number);
				impwc childType = universal ? (impwc)number : (impwc)childIndex;

				owhmv child = node.tbfyx(childType, childConstructed, childIndex);
				if (child != null)
				{
					position = ReadElement(child, childType, childConstructed, childIndex, data, position, contentEnd, childLength);
				}
				else
				{
					position = SkipElement(data, position, contentEnd, childConstructed, childLength);
				}

				childPosition++;
			}

			node.bcyuv();
			return length < 0 ? position : contentEnd;
		}

		private static int SkipElement(byte[] data, int position, int end, bool constructed, int length)
		{
			if (length >= 0)
				return position + length;

			if (!constructed)
				throw new CryptographicException("Invalid ASN.1 length.");

			while (true)
			{
				if (position + 2 > end)
					throw new CryptographicException("Unexpected end of ASN.1 data.");
				if (data[position] == 0 && data[position + 1] == 0)
					return position + 2;

				int tag;
				bool childConstructed;
				int number;
				int childLength;
				ReadHeader(data, ref position, end, out tag, out childConstructed, out number, out childLength);
				position = SkipElement(data, position, end, childConstructed, childLength);
			}
		}

		private static void ReadHeader(byte[] data, ref int position, int end, out int tag, out bool constructed, out int number, out int length)
		{
			if (position >= end)
				throw new CryptographicException("Unexpected end of ASN.1 data.");

			tag = data[position++];
			constructed = (tag & 0x20) != 0;
			number = tag & 0x1F;

			if (number == 0x1F)
			{
				number = 0;
				while (true)
				{
					if (position >= end)
						throw new CryptographicException("Unexpected end of ASN.1 data.");
					int b = data[position++];
					if (number > 0xFF)
						throw new CryptographicException("ASN.1 tag number is too large.");
					number = (number << 7) | (b & 0x7F);
					if ((b & 0x80) == 0)
						break;
				}
			}

			if (position >= end)
				throw new CryptographicException("Unexpected end of ASN.1 data.");

			int first = data[position++];
			if (first < 0x80)
			{
				length = first;
			}
			else if (first == 0x80)
			{
				length = -1;
				return;
			}
			else
			{
				int count = first & 0x7F;
				if (count > 4)
					throw new CryptographicException("ASN.1 length is too large.");

				length = 0;
				for (int i = 0; i < count; i++)
				{
					if (position >= end)
						throw new CryptographicException("Unexpected end of ASN.1 data.");
					length = (length << 8) | data[position++];
				}
				if (length < 0)
					throw new CryptographicException("ASN.1 length is too large.");
			}

			if (length > end - position)
				throw new CryptographicException("Unexpected end of ASN.1 data.");
		}

		/// <summary>
		/// Decodes the collected bytes into the node when the stream is closed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && buffer != null)
			{
				MemoryStream data = buffer;
				buffer = null;
				euagg(root, data.ToArray());
			}
			base.Dispose(disposing);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (this.buffer == null)
				throw new ObjectDisposedException(GetType().Name);
			this.buffer.Write(buffer, offset, count);
		}

		public override bool CanRead { get { return false; } }

		public override bool CanSeek { get { return false; } }

		public override bool CanWrite { get { return buffer != null; } }

		public override long Length { get { throw new NotSupportedException(); } }

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override void Flush()
		{
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
