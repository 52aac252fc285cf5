/*
 * Key share generation: creates a key pair for a named group and checks a peer's public key.
 */
namespace galnovex
{
	internal interface rxrwc : System.IDisposable
	{
		ymzwh gtbpd(Rebex.Net.NamedGroup p0);

		bool jylxk(Rebex.Net.NamedGroup p0, twqcv<byte> p1);
	}
}
