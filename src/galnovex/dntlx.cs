/*
 * Puts the wrapper of a handler attached to the TLS parameters (welmm) around a plain channel.
 */
using System;

namespace galnovex
{
	internal static class dntlx
	{
		public static kgcaa vphfc(kgcaa channel, Func<kgcaa, ectur, kgcaa> wrapper, ectur role)
		{
			if (channel == null)
			{
				throw new ArgumentNullException("channel");
			}
			if (wrapper == null)
			{
				throw new ArgumentNullException("wrapper");
			}
			return wrapper(channel, role);
		}
	}
}
