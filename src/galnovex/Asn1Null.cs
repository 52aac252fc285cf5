namespace galnovex
{
	/// <summary>
	/// The ASN.1 NULL value for <see cref="IAsn1"/> users. It decodes and encodes as
	/// Asn1Internal.Asn1Null does.
	/// </summary>
	internal class Asn1Null : Asn1Internal.Asn1Null, IAsn1
	{
		public Asn1Null()
		{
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
