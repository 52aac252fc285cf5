using System;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// ASN.1 BOOLEAN node; DER writes true as 0xFF and false as 0x00.
	/// </summary>
	internal class akygd : owhmv
	{
		private bool value;

		/// <summary>
		/// Creates a blank node (false) to be filled by a decoder.
		/// </summary>
		public akygd()
		{
		}

		/// <summary>
		/// Creates a node holding the given value.
		/// </summary>
		public akygd(bool value)
		{
			this.value = value;
		}

		/// <summary>
		/// Returns the value.
		/// </summary>
		public bool udoaw()
		{
			return value;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.ljhmh, type, constructed);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return null;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			if (count != 1)
				throw new CryptographicException("Invalid ASN.1 BOOLEAN value.");
			value = buffer[offset] != 0;
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.twlgp(impwc.ljhmh, new byte[] { value ? (byte)0xFF : (byte)0x00 });
		}
	}
}
