/*
 * Extends the foosv socket contract with one read-only boolean property.
 */
using System.Net.Sockets;

namespace galnovex
{
	internal interface abbrl : foosv
	{
		bool naegm { get; }
	}
}
