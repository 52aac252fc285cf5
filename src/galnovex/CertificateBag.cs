/*
 * Keeps one certificate collection and one revocation-list collection, both created when the
 * object is, and exposes them through the owhmv members. When reading, tbfyx hands out a prawo
 * over the collection picked by the tag value. When writing, bbgut passes nmlrk a list holding a
 * prawo for each collection that has entries.
 */
using Rebex;

using Rebex.Security.Cryptography;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class CertificateBag : owhmv
	{
		public Rebex.Security.Certificates.CertificateCollection Certificates
		{
			get
			{
				return this.certificates;
			}
		}

		public Rebex.Security.Cryptography.Pkcs.CertificateRevocationListCollection Crls
		{
			get
			{
				return this.crls;
			}
		}

		/// <summary>
		/// True only when there are no certificates and the revocation-list collection is null or
		/// holds nothing.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				if (this.certificates.Count > 0)
				{
					return false;
				}
				return this.crls == null || this.crls.Count == 0;
			}
		}

		void owhmv.mukxj(impwc asn1, bool constructed, int tagClassAndValue)
		{
			kpdfr.jrjjg(impwc.nrdnv, asn1, constructed);
		}
		owhmv owhmv.tbfyx(impwc asn1, bool constructed, int tagClassAndValue)
		{
			// The tag value picks the target collection: 65536 gives the certificates with index
			// 0, and 65537 gives the revocation lists with index 1. Any other value returns null.
			switch (tagClassAndValue)
			{
			case 65536:
				return new prawo(this.certificates, 0, impwc.dpgtd);
			case 65537:
				return new prawo(this.crls, 1, impwc.dpgtd);
			default:
				return null;
			}
		}
		void owhmv.izzcn(byte[] data, int index, int length)
		{
		}
		void owhmv.bcyuv()
		{
		}
		void owhmv.bbgut(gqxtn asn1)
		{
			// Empty or null collections are left out, so with nothing stored nmlrk receives an
			// empty list.
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			if (this.certificates != null && this.certificates.Count > 0)
			{
				arrayList.Add(new prawo(this.certificates, 0, impwc.dpgtd));
			}
			if (this.crls != null && this.crls.Count > 0)
			{
				arrayList.Add(new prawo(this.crls, 1, impwc.dpgtd));
			}
			asn1.nmlrk(impwc.nrdnv, arrayList);
		}

		private Rebex.Security.Certificates.CertificateCollection certificates = new Rebex.Security.Certificates.CertificateCollection();

		private Rebex.Security.Cryptography.Pkcs.CertificateRevocationListCollection crls = new Rebex.Security.Cryptography.Pkcs.CertificateRevocationListCollection();
	}
}
