namespace galnovex
{
	/// <summary>
	/// An ASN.1 OCTET STRING for <see cref="IAsn1"/> users. It decodes and encodes as
	/// Asn1Internal.Asn1OctetString does.
	/// </summary>
	internal class Asn1OctetString : Asn1Internal.Asn1OctetString, IAsn1
	{
		public Asn1OctetString()
		{
		}

		/// <summary>
		/// Creates an OCTET STRING holding a copy of the given value.
		/// </summary>
		public Asn1OctetString(byte[] value)
			: base(value, true)
		{
		}

		/// <summary>
		/// Returns the DER encoding of the OCTET STRING.
		/// </summary>
		public byte[] GetEncoded()
		{
			return Asn1Internal.Asn1Writer.Encode(this);
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			((Asn1Internal.IAsn1Object)this).Initialize((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber);
		}

		/// <summary>
		/// The segments of a constructed OCTET STRING are appended to this same object.
		/// </summary>
		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return this;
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
