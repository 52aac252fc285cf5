using System;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// ASN.1 INTEGER node. ptqmn holds the contents octets: the value in two's complement,
	/// big-endian, in the fewest bytes.
	/// </summary>
	internal class wfcpp : owhmv
	{
		private byte[] data;

		/// <summary>
		/// Creates a blank node to be filled by a decoder.
		/// </summary>
		public wfcpp()
		{
			data = new byte[] { 0 };
		}

		/// <summary>
		/// Creates a node holding the given value.
		/// </summary>
		public wfcpp(int value)
		{
			byte[] bytes = new byte[4];
			for (int i = 0; i < 4; i++)
				bytes[i] = (byte)(value >> (24 - 8 * i));

			int start = 0;
			while (start < 3 && ((bytes[start] == 0 && (bytes[start + 1] & 0x80) == 0) || (bytes[start] == 0xFF && (bytes[start + 1] & 0x80) != 0)))
				start++;

			data = new byte[4 - start];
			Array.Copy(bytes, start, data, 0, data.Length);
		}

		/// <summary>
		/// Creates a node holding the non-negative number whose unsigned magnitude is given, in
		/// little-endian or big-endian byte order.
		/// </summary>
		public wfcpp(byte[] magnitude, bool littleEndian)
		{
			if (magnitude == null)
				throw new ArgumentNullException("magnitude");

			byte[] bigEndian = (byte[])magnitude.Clone();
			if (littleEndian)
				Array.Reverse(bigEndian);

			int start = 0;
			while (start < bigEndian.Length && bigEndian[start] == 0)
				start++;

			int length = bigEndian.Length - start;
			if (length == 0)
			{
				data = new byte[] { 0 };
				return;
			}

			int pad = (bigEndian[start] & 0x80) != 0 ? 1 : 0;
			data = new byte[length + pad];
			Array.Copy(bigEndian, start, data, pad, length);
		}

		/// <summary>
		/// Gets the contents octets.
		/// </summary>
		public byte[] ptqmn
		{
			get { return data; }
		}

		/// <summary>
		/// Returns the value as an int; throws when it does not fit.
		/// </summary>
		public int bsvth()
		{
			if (data.Length > 4)
				throw new CryptographicException("ASN.1 INTEGER value is too large.");

			int value = (data[0] & 0x80) != 0 ? -1 : 0;
			for (int i = 0; i < data.Length; i++)
				value = (value << 8) | data[i];
			return value;
		}

		/// <summary>
		/// Returns the unsigned big-endian magnitude of non-negative contents octets: the leading
		/// zero bytes are dropped (a zero value gives a single zero byte).
		/// </summary>
		public static byte[] tsgef(byte[] contents)
		{
			if (contents == null)
				throw new ArgumentNullException("contents");

			int start = 0;
			while (start < contents.Length - 1 && contents[start] == 0)
				start++;

			byte[] result = new byte[contents.Length - start];
			Array.Copy(contents, start, result, 0, result.Length);
			return result;
		}

		/// <summary>
		/// Compares two byte arrays for equal length and contents.
		/// </summary>
		public static bool xcyzt(byte[] a, byte[] b)
		{
			if (a == null || b == null)
				return a == b;
			if (a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != b[i])
					return false;
			}
			return true;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.xdjgr, type, constructed);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return null;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			if (count == 0)
				throw new CryptographicException("Invalid ASN.1 INTEGER value.");

			data = new byte[count];
			Array.Copy(buffer, offset, data, 0, count);
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.twlgp(impwc.xdjgr, data);
		}
	}
}
