/*
 * Adds two sywmf-returning methods over byte segments to the send and receive contracts.
 */
using System;
using System.Net.Sockets;

namespace galnovex
{
	internal interface glqbr : kgcaa, aqdlw, pksan, IDisposable, kxhcr, dycni
	{
		sywmf<int> lczje(ArraySegment<byte> data);

		sywmf<int> ayurr(ArraySegment<byte> data);
	}
}
