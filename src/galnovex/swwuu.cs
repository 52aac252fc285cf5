/*
 * The peer closed the connection in the middle of a record: a read returned no bytes before the
 * whole record had arrived.
 */
using System;

namespace galnovex
{
	internal class swwuu : Exception
	{
		public swwuu()
			: base("The connection was closed by the remote end.")
		{
		}
	}
}
