using System;
using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Implicit context-specific tag [n] on a primitive node: the element's tag is [n] in place of
	/// the node's own tag. The node's universal type is taken from its own encoding, so the node
	/// reads the contents as that type.
	/// </summary>
	internal class qywwm : owhmv
	{
		private readonly owhmv inner;
		private readonly int number;

		/// <summary>
		/// Wraps a primitive node in the implicit tag [number].
		/// </summary>
		public qywwm(owhmv inner, int number)
		{
			if (inner == null)
				throw new ArgumentNullException("inner");
			this.inner = inner;
			this.number = number;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			if (constructed || index != 0x10000 + number)
				throw new CryptographicException("Unexpected ASN.1 element type.");

			byte[] encoded = gqxtn.gelyr(inner);
			inner.mukxj((impwc)(encoded[0] & 0x1F), false, index);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return null;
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
