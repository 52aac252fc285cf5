/*
 * Asynchronous receiving channel that reads into a byte segment supplied by the caller.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace galnovex
{
	internal interface dycni : pksan, IDisposable, kxhcr
	{
		Task<int> ReceiveAsync(ArraySegment<byte> data);
	}
}
