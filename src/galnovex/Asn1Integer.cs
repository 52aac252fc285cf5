namespace galnovex
{
	/// <summary>
	/// An ASN.1 INTEGER for <see cref="IAsn1"/> users. It decodes and encodes as
	/// Asn1Internal.Asn1Integer does.
	/// </summary>
	internal class Asn1Integer : Asn1Internal.Asn1Integer, IAsn1
	{
		public Asn1Integer()
		{
		}

		/// <summary>
		/// Returns the value as a 32-bit signed number.
		/// </summary>
		/// <exception cref="System.OverflowException">The value does not fit in 32 bits.</exception>
		public int ToInt32()
		{
			byte[] value = Value;
			if (value == null)
				throw new System.InvalidOperationException("The INTEGER has no value.");
			if (value.Length > 4)
				throw new System.OverflowException("The INTEGER does not fit in 32 bits.");

			// Sign-extend from the top bit of the first byte: FF 7F gives -129 and 00 80 gives 128.
			int result = (value[0] & 0x80) != 0 ? -1 : 0;
			for (int i = 0; i < value.Length; i++)
				result = (result << 8) | value[i];
			return result;
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			((Asn1Internal.IAsn1Object)this).Initialize((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber);
		}

		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return null;
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length)
		{
			((Asn1Internal.IAsn1Object)this).AppendData(data, index, length);
		}

		void IAsn1.ComposeOut()
		{
			((Asn1Internal.IAsn1Object)this).Finish();
		}

		void IAsn1.Explode(Asn1Tamer target)
		{
			target.Write(this);
		}
	}
}
