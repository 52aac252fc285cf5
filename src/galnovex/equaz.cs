/*
 * Asynchronous connection contract with an initial step, receiving into and sending from byte
 * segments, and shutdown. It also has a method returning TlsVersion values and one further
 * asynchronous step.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal interface equaz : nrtyp, ouswc, IDisposable, kxhcr
	{
		Task fvdwp();

		Task<int> ReceiveAsync(ArraySegment<byte> buffer);

		Task<int> SendAsync(ArraySegment<byte> buffer);

		Task ShutdownAsync();

		Task<enxxq<TlsVersion>> fzdfr();

		Task wpflm();
	}
}
