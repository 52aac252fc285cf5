/*
 * The TLS 1.3 engine's role (ectur) of a TLS connection end.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal static class evfmc
	{
		/// <summary>
		/// None maps to yjgtu, which nanwb refuses. Any value outside the three
		/// named cases throws ArgumentOutOfRangeException.
		/// </summary>
		public static ectur zzxux(this TlsConnectionEnd tlsConnectionEnd)
		{
			switch (tlsConnectionEnd)
			{
			case TlsConnectionEnd.None:
				return ectur.yjgtu;
			case TlsConnectionEnd.Server:
				return ectur.dkeav;
			case TlsConnectionEnd.Client:
				return ectur.lqnch;
			}
			throw new ArgumentOutOfRangeException("tlsConnectionEnd", tlsConnectionEnd.ToString());
		}
	}
}
