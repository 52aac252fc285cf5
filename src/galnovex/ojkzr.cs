using System;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// ASN.1 BIT STRING node: the bytes of the string and the number of unused bits in its last
	/// byte.
	/// </summary>
	internal class ojkzr : owhmv
	{
		private byte[] data;
		private int unusedBits;

		/// <summary>
		/// Creates a blank (empty) node to be filled by a decoder.
		/// </summary>
		public ojkzr()
		{
			data = new byte[0];
		}

		/// <summary>
		/// Creates a node holding a copy of the given bytes, of which the last has the given
		/// number of unused bits.
		/// </summary>
		public ojkzr(byte[] data, int unusedBits)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (unusedBits < 0 || unusedBits > 7 || (data.Length == 0 && unusedBits != 0))
				throw new ArgumentOutOfRangeException("unusedBits");
			this.data = (byte[])data.Clone();
			this.unusedBits = unusedBits;
		}

		/// <summary>
		/// Gets the bytes of the bit string.
		/// </summary>
		public byte[] sqhje
		{
			get { return data; }
		}

		/// <summary>
		/// Returns named bits 0 to 15 as flags: bit 0 (the top bit of the first byte) is 128,
		/// bit 7 is 1, and bits 8 to 15 of the second byte are 32768 down to 256.
		/// </summary>
		public int sxqwx()
		{
			int value = 0;
			if (data.Length > 0)
				value |= data[0];
			if (data.Length > 1)
				value |= data[1] << 8;
			return value;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			if (constructed || (int)type != 3)
				throw new CryptographicException("Unexpected ASN.1 element type.");
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return null;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			if (count == 0 || buffer[offset] > 7 || (count == 1 && buffer[offset] != 0))
				throw new CryptographicException("Invalid ASN.1 BIT STRING value.");

			unusedBits = buffer[offset];
			data = new byte[count - 1];
			Array.Copy(buffer, offset + 1, data, 0, data.Length);
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.bbgut(gqxtn writer)
		{
			byte[] contents = new byte[data.Length + 1];
			contents[0] = (byte)unusedBits;
			Array.Copy(data, 0, contents, 1, data.Length);
			writer.twlgp((impwc)3, contents);
		}
	}
}
