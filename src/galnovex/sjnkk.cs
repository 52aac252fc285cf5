/*
 * Creates the key agreement (cgpyr) for a named group from the local private key.
 */
namespace galnovex
{
	interface sjnkk : System.IDisposable
	{
		cgpyr ntcga(Rebex.Net.NamedGroup p0, rhmoy<Rebex.Security.Cryptography.AsymmetricKeyAlgorithm> p1);

		bool ypcwn(Rebex.Net.NamedGroup p0);
	}
}
