using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// An element of any type kept as its encoding (tag, length and contents), so that the exact
	/// bytes can be read back, hashed or written again. A decoder fills it from the element's
	/// tag, contents and children; a definite-length DER element comes back byte for byte.
	/// </summary>
	internal class hpylg : owhmv
	{
		private byte[] encoded;

		private int tagClass;
		private int tagNumber;
		private bool constructed;
		private byte[] contents;
		private List<hpylg> children;

		/// <summary>
		/// Creates a blank node to be filled by a decoder.
		/// </summary>
		public hpylg()
		{
		}

		/// <summary>
		/// Creates a node holding the given encoded element.
		/// </summary>
		public hpylg(byte[] encoded)
		{
			if (encoded == null)
				throw new ArgumentNullException("encoded");
			this.encoded = encoded;
		}

		/// <summary>
		/// Gets the encoding of the element.
		/// </summary>
		public byte[] qkwyu
		{
			get
			{
				if (encoded == null)
					throw new InvalidOperationException("The element has not been read.");
				return encoded;
			}
		}

		public virtual void mukxj(impwc type, bool constructed, int index)
		{
			int value = (int)type;
			if (value < 0x8000)
			{
				if (value <= 0 || value >= 0x100)
					throw new CryptographicException("Unexpected ASN.1 element type.");
				tagClass = 0;
				tagNumber = value;
			}
			else
			{
				tagClass = (value >> 9) & 0xC0;
				tagNumber = value & 0x7FFF;
			}

			this.constructed = constructed;
			this.contents = null;
			this.children = constructed ? new List<hpylg>() : null;
			this.encoded = null;
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			hpylg child = new hpylg();
			children.Add(child);
			return child;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			contents = new byte[count];
			Array.Copy(buffer, offset, contents, 0, count);
		}

		public virtual void bcyuv()
		{
			MemoryStream body = new MemoryStream();
			if (constructed)
			{
				foreach (hpylg child in children)
				{
					byte[] e = child.qkwyu;
					body.Write(e, 0, e.Length);
				}
			}
			else if (contents != null)
			{
				body.Write(contents, 0, contents.Length);
			}

			MemoryStream output = new MemoryStream();
			int first = tagClass | (constructed ? 0x20 : 0);
			if (tagNumber < 0x1F)
			{
				output.WriteByte((byte)(first | tagNumber));
			}
			else
			{
				output.WriteByte((byte)(first | 0x1F));
				int groups = 1;
				for (int n = tagNumber >> 7; n != 0; n >>= 7)
					groups++;
				for (int g = groups - 1; g >= 0; g--)
				{
					int b = (tagNumber >> (7 * g)) & 0x7F;
					output.WriteByte((byte)(g > 0 ? b | 0x80 : b));
				}
			}

			int length = (int)body.Length;
			if (length < 0x80)
			{
				output.WriteByte((byte)length);
			}
			else
			{
				int count = 0;
				for (int l = length; l != 0; l >>= 8)
					count++;
				output.WriteByte((byte)(0x80 | count));
				for (int i = count - 1; i >= 0; i--)
					output.WriteByte((byte)(length >> (8 * i)));
			}

			body.WriteTo(output);
			encoded = output.ToArray();
			contents = null;
			children = null;
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.WriteEncoded(qkwyu);
		}
	}
}
