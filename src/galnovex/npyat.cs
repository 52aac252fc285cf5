/*
 * Opens a TCP listener on the address that an existing ProxySocket is bound to, accepts one
 * incoming connection, and wraps the accepted socket as the channel. rqyta must run before fcjis,
 * because fcjis takes the listener that rqyta stored. fcjis and mlcrg each read and clear that
 * listener under lrjux; fcjis clears it only after its Accept ends, so mlcrg can close it first.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics.CodeAnalysis;

// disable "Missing XML comment for publicly visible type or member" 
#pragma warning disable 1591
// disable "Internal class has unsupported parameter type."
#pragma warning disable 3003
// disable "Internal method has unsupported return type."
#pragma warning disable 3002

namespace galnovex
{
	internal class npyat:
		gdvrb
	{
		#region ytdpb

		public override System.Net.EndPoint ytdpb(System.Net.EndPoint p0)
		{
			// An IPEndPoint is used as is, a DnsEndPoint is resolved from its host and port, and
			// any other endpoint type throws.
			System.Net.IPEndPoint ipEndPoint = p0 as System.Net.IPEndPoint;
			if (ipEndPoint == null)
			{
				System.Net.DnsEndPoint dnsEndPoint = p0 as System.Net.DnsEndPoint;
				if (dnsEndPoint == null)
				{
					throw new Rebex.Net.ProxySocketException("Unsupported endpoint.", Rebex.Net.ProxySocketExceptionStatus.UnclassifiableError);
				}
				else
				{
					ipEndPoint = hbmbv(dnsEndPoint.Host, dnsEndPoint.Port, Rebex.Net.ProxySocketExceptionStatus.NameResolutionFailure);
				}
			}
			tewbn(ipEndPoint);
			return ipEndPoint;
		}

		#endregion
		#region rqyta

		public override System.Net.EndPoint rqyta(Rebex.Net.ProxySocket p0)
		{
			// The cast assumes the ProxySocket's local endpoint is an IPEndPoint.
			System.Net.IPEndPoint localEndPoint = (System.Net.IPEndPoint)p0.LocalEndPoint;
			lock (lrjux)
			{
				listenerSocket = new System.Net.Sockets.Socket(localEndPoint.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
			}
			if (!xevry.feniu)
			{
				if (ghick != null)
				{
					listenerSocket.ReceiveBufferSize = ghick.Value;
				}
				if (snnuo != null)
				{
					listenerSocket.SendBufferSize = snnuo.Value;
				}
			}
			listenerSocket.SendTimeout = ozwrr;
			listenerSocket.ReceiveTimeout = ozwrr;
			listenerSocket.NoDelay = true;
			darfg.hyjwq(listenerSocket, localEndPoint.Address);
			// Only one connection is ever accepted, so a backlog of zero is requested.
			listenerSocket.Listen(0);
			// The returned endpoint is read from the listener itself, so its port can differ from
			// the ProxySocket's.
			localEndPoint = (System.Net.IPEndPoint)listenerSocket.LocalEndPoint;
			return localEndPoint;
		}

		#endregion
		#region fcjis

		public override System.Net.EndPoint fcjis()
		{
			System.Net.Sockets.Socket listener;
			System.Net.EndPoint result;
			lock (lrjux)
			{
				// The field stays set while Accept blocks, so a concurrent mlcrg can close this
				// listener and end the wait; once fcjis finishes, a second fcjis call throws.
				listener = listenerSocket;
			}
			if (listener == null)
			{
				throw new System.InvalidOperationException("Operation is not allowed in the current state.");
			}
			// Blocks until a peer connects. The listener is then closed, since no second
			// connection is taken.
			System.Net.Sockets.Socket accepted;
			try
			{
				accepted = listener.Accept();
			}
			finally
			{
				lock (lrjux)
				{
					if (listenerSocket == listener)
					{
						listenerSocket = null;
					}
				}
				listener.Close();
			}
			ilcdr channel = new ilcdr(accepted);
			lrscc(channel);
			result = accepted.RemoteEndPoint;
			return result;
		}

		#endregion
		#region mlcrg

		public override void mlcrg()
		{
			base.mlcrg();
			System.Net.Sockets.Socket listener;
			lock (lrjux)
			{
				listener = listenerSocket;
				listenerSocket = null;
			}
			if (listener != null)
			{
				listener.Close();
			}
		}

		#endregion
		#region listenerSocket

		/// <summary>
		/// Set in rqyta and cleared by fcjis or mlcrg, each under lrjux.
		/// </summary>
		private System.Net.Sockets.Socket listenerSocket;

		#endregion
	}
}
