using System;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Implicit context-specific tag [n] on a node of a known universal type: the element's tag
	/// is [n] in place of the type's own tag, and the node reads and writes the rest as usual.
	/// </summary>
	internal class prawo : owhmv
	{
		private readonly owhmv inner;
		private readonly int number;
		private readonly impwc type;

		/// <summary>
		/// Wraps a node of the given universal type in the implicit tag [number].
		/// </summary>
		public prawo(owhmv inner, int number, impwc type)
		{
			if (inner == null)
				throw new ArgumentNullException("inner");
			this.inner = inner;
			this.number = number;
			this.type = type;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			if (index != 0x10000 + number)
				throw new CryptographicException("Unexpected ASN.1 element type.");
			inner.mukxj(this.type, constructed, index);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return inner.tbfyx(type, constructed, index);
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			inner.izzcn(buffer, offset, count);
		}

		void owhmv.bcyuv()
		{
			inner.bcyuv();
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.zjzxi(number, inner);
		}
	}
}
