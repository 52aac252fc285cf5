/*
 * Declares an asynchronous sending channel that can send a byte segment or shut down.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace galnovex
{
	internal interface aqdlw : pksan, IDisposable, kxhcr
	{
		Task<int> SendAsync(ArraySegment<byte> data);

		Task ShutdownAsync();
	}
}
