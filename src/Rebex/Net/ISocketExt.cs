/*
 * What a socket offers beyond ISocket: the amount of data ready to read, the connection state,
 * asynchronous connecting, and listening and accepting.
 */
using System;
using System.Net;

namespace Rebex.Net
{
	/// <summary>
	/// Extended socket operations.
	/// </summary>
	public interface ISocketExt
	{
		/// <summary>Gets the number of bytes received and ready to be read.</summary>
		int Available { get; }

		/// <summary>Returns the state of the connection.</summary>
		SocketState GetConnectionState();

		/// <summary>Begins connecting to the specified endpoint.</summary>
		IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state);

		/// <summary>Begins connecting to the specified host and port.</summary>
		IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state);

		/// <summary>Ends a pending connect.</summary>
		void EndConnect(IAsyncResult asyncResult);

		/// <summary>Listens for a connection related to the given socket and returns the endpoint listened on.</summary>
		EndPoint Listen(ISocket socket);

		/// <summary>Begins listening for a connection related to the given socket.</summary>
		IAsyncResult BeginListen(ISocket socket, AsyncCallback callback, object state);

		/// <summary>Ends a pending listen and returns the endpoint listened on.</summary>
		EndPoint EndListen(IAsyncResult asyncResult);

		/// <summary>Accepts a connection.</summary>
		ISocket Accept();

		/// <summary>Begins accepting a connection.</summary>
		IAsyncResult BeginAccept(AsyncCallback callback, object state);

		/// <summary>Ends a pending accept and returns the accepted socket.</summary>
		ISocket EndAccept(IAsyncResult asyncResult);
	}
}
