/*
 * Exposes a Rebex ISocket and a System.Net.Sockets Socket, each wrapped in rhmoy.
 */
using System.Net.Sockets;

namespace galnovex
{
	internal interface gsbnc
	{
		rhmoy<Rebex.Net.ISocket> cofte { get; }

		rhmoy<Socket> wfimt { get; }
	}
}
