using Asn1Internal;
using Rebex.Internal;

namespace galnovex
{
	/// <summary>
	/// Lets the Asn1Internal decoder and writer drive an <see cref="IAsn1"/> object, so both
	/// kinds of ASN.1 object share one decoder and one writer.
	/// </summary>
	internal sealed class Asn1ObjectAdapter : IAsn1Object
	{
		private readonly IAsn1 target;

		public Asn1ObjectAdapter(IAsn1 target)
		{
			this.target = target;
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			this.target.Accept((Asn1NestingMode)(int)tag, constructed, index);
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			IAsn1 child = this.target.ResolveObject((Asn1NestingMode)(int)tag, constructed, index);
			return child == null ? null : new Asn1ObjectAdapter(child);
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			this.target.OnDecoded(buffer, offset, count);
		}

		void IAsn1Object.Finish()
		{
			this.target.ComposeOut();
		}

		void IAsn1Object.Encode(Asn1Writer writer)
		{
			this.target.Explode(new Asn1Tamer(writer));
		}
	}
}
