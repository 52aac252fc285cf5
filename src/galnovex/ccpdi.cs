/*
 * Reads the fields of an incoming SSH message (RFC 4251, section 5) from a slice of an array, with
 * the connection's text encoding: a byte, a boolean, 32-bit numbers, strings, name lists and
 * length-prefixed blobs.
 */
namespace galnovex
{
	internal class ccpdi : ddacc
	{
		public ccpdi(byte[] data, int offset, int count, System.Text.Encoding encoding)
			: base(eyczm.ruzyn(data, offset, count))
		{
			TextEncoding = encoding;
		}

		public byte iqfec()
		{
			return pdokr();
		}

		public bool alrgn()
		{
			return avpgq();
		}

		public uint ppyyy()
		{
			return upnce();
		}

		public int pasxc()
		{
			return kraab();
		}

		public string qhqri()
		{
			return puwej();
		}

		public string[] auahf()
		{
			return fjsnf();
		}

		public byte[] cmwcw()
		{
			return kwvsu();
		}
	}
}
