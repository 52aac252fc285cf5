/*
 * Key schedule steps: derives the TLS 1.3 secrets from the previous secret and the transcript hash.
 */
namespace galnovex
{
	internal interface ueaut : System.IDisposable
	{
		vnjnr qpxdm(ectur p0, dxlvx p1, prtjh p2, pdexh p3 = null);

		vnjnr cnlku(vnjnr p0, prtjh p1);

		vnjnr tvigl(vnjnr p0, prtjh p1);

		vnjnr sflal(vnjnr p0, prtjh p1, rhmoy<jkfqw> p2, System.Nullable<Rebex.Net.NamedGroup> p3, Rebex.Net.Tls13.StandardCipherSuite p4);

		vnjnr pwynp(vnjnr p0, prtjh p1, rhmoy<jkfqw> p2, System.Nullable<Rebex.Net.NamedGroup> p3, Rebex.Net.Tls13.StandardCipherSuite p4);

		vnjnr ihqxq(vnjnr p0, vnjnr p1);

		vnjnr jyqge(vnjnr p0);

		vnjnr uumhb(vnjnr p0);

		vnjnr jfcnk(vnjnr p0);

		vnjnr uahro(vnjnr p0);

		vnjnr jtzyk(vnjnr p0);
	}
}
