/*
 * Keeps a DistinguishedName alongside its encoded bytes. When built from a name it stores the
 * ToArray bytes; after decoding, bcyuv rebuilds the name from those bytes, and mukxj rejects any
 * outer tag other than impwc.nrdnv.
 */
using System.Security;
using System.Security.Cryptography;

namespace galnovex
{
	internal class DistinguishedNameNode : hpylg
	{
		private Rebex.Security.Certificates.DistinguishedName name;

		public DistinguishedNameNode()
		{
		}

		public DistinguishedNameNode(Rebex.Security.Certificates.DistinguishedName value)
			: base(value.ToArray())
		{
			name = value;
		}

		public Rebex.Security.Certificates.DistinguishedName Name
		{
			get { return name; }
		}

		public override void mukxj(impwc tag, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, tag, constructed);
			base.mukxj(tag, constructed, index);
		}

		public override void bcyuv()
		{
			base.bcyuv();
			name = new Rebex.Security.Certificates.DistinguishedName(qkwyu);
		}
	}
}
