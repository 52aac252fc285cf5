using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// Connected byte-stream socket: connect, send, receive, poll, shutdown and close.
	/// </summary>
	public interface ISocket
	{
		/// <summary>Gets or sets the I/O timeout in milliseconds.</summary>
		int Timeout { get; set; }

		/// <summary>Gets a value indicating whether the socket is connected.</summary>
		bool Connected { get; }

		/// <summary>Gets the local endpoint.</summary>
		EndPoint LocalEndPoint { get; }

		/// <summary>Gets the remote endpoint.</summary>
		EndPoint RemoteEndPoint { get; }

		/// <summary>Connects to the specified endpoint.</summary>
		void Connect(EndPoint remoteEndPoint);

		/// <summary>Connects to the specified host and port.</summary>
		void Connect(string host, int port);

		/// <summary>Determines the status of the socket.</summary>
		bool Poll(int microSeconds, SocketSelectMode mode);

		/// <summary>Sends data.</summary>
		int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags);

		/// <summary>Receives data.</summary>
		int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags);

		/// <summary>Disables sends, receives or both.</summary>
		void Shutdown(SocketShutdown how);

		/// <summary>Closes the socket.</summary>
		void Close();
	}
}
