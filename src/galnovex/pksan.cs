/*
 * Common base of the connection halves (dycni receiving, aqdlw sending): disposable, also
 * asynchronously.
 */
using System;

namespace galnovex
{
	internal interface pksan : IDisposable, kxhcr
	{
	}
}
