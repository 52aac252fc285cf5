using Rebex.Security.Certificates;

namespace galnovex
{
	/// <summary>
	/// ASN.1 Name object as the OCSP structures use it (for example the byName choice of a
	/// ResponderID, which wraps the Name in an explicit tag).
	/// </summary>
	internal class Asn1Name : Rebex.Security.Cryptography.Internal.Asn1DistinguishedName
	{
		public Asn1Name()
		{
		}

		public Asn1Name(DistinguishedName name)
			: base(name)
		{
		}
	}
}
