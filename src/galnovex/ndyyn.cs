/*
 * Raised when the product check of a component fails; the sockets log its message and turn it
 * into a TlsException.
 */
using System;

namespace galnovex
{
	internal class ndyyn : Exception
	{
		public ndyyn(string message)
			: base(message)
		{
		}
	}
}
