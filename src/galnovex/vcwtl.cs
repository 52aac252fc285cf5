using System;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Explicit context-specific tag [n] around a node: the constructed [n] element holds the
	/// node's whole encoding as its only child.
	/// </summary>
	internal class vcwtl : owhmv
	{
		private readonly owhmv inner;
		private readonly int number;
		private bool seen;

		/// <summary>
		/// Wraps a node in the explicit tag [number].
		/// </summary>
		public vcwtl(owhmv inner, int number)
		{
			if (inner == null)
				throw new ArgumentNullException("inner");
			this.inner = inner;
			this.number = number;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			if (!constructed || index != 0x10000 + number)
				throw new CryptographicException("Unexpected ASN.1 element type.");
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			if (seen)
				throw new CryptographicException("Unexpected ASN.1 element in an explicit tag.");
			seen = true;
			return inner;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			throw new CryptographicException("Unexpected ASN.1 element type.");
		}

		void owhmv.bcyuv()
		{
			if (!seen)
				throw new CryptographicException("Missing ASN.1 element in an explicit tag.");
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.wbdmy(number, inner);
		}
	}
}
