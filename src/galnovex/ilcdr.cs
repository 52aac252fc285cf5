using System;
using System.Net;
using System.Net.Sockets;
using Rebex.Net;

namespace galnovex
{
	/// <summary>
	/// Wraps a <see cref="System.Net.Sockets.Socket"/> as an <see cref="ISocket"/>; the inner socket
	/// may be created later with the address family of the endpoint being connected to.
	/// </summary>
	internal class ilcdr : ISocket
	{
		private Socket socket;
		private int timeout = -1;

		public ilcdr()
		{
		}

		public ilcdr(Socket socket)
		{
			if (socket == null)
				throw new ArgumentNullException("socket");
			this.socket = socket;
		}

		/// <summary>
		/// The wrapped socket, or null when none was created yet.
		/// </summary>
		public Socket ierwz
		{
			get { return socket; }
		}

		/// <summary>
		/// Creates the wrapped stream socket for the given address family, unless one exists.
		/// </summary>
		public void kegzp(AddressFamily addressFamily)
		{
			if (socket != null)
				return;
			socket = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
			ApplyTimeout();
		}

		private Socket Inner
		{
			get
			{
				if (socket == null)
					throw new InvalidOperationException("Socket is not connected.");
				return socket;
			}
		}

		private void ApplyTimeout()
		{
			if (socket == null)
				return;
			int value = timeout > 0 ? timeout : 0;
			socket.SendTimeout = value;
			socket.ReceiveTimeout = value;
		}

		public int Timeout
		{
			get { return timeout; }
			set
			{
				timeout = value;
				ApplyTimeout();
			}
		}

		public bool Connected
		{
			get { return socket != null && socket.Connected; }
		}

		public EndPoint LocalEndPoint
		{
			get { return socket == null ? null : socket.LocalEndPoint; }
		}

		public EndPoint RemoteEndPoint
		{
			get { return socket == null ? null : socket.RemoteEndPoint; }
		}

		public void Connect(EndPoint remoteEndPoint)
		{
			if (remoteEndPoint == null)
				throw new ArgumentNullException("remoteEndPoint");
			if (socket == null)
				kegzp(remoteEndPoint.AddressFamily);
			socket.Connect(remoteEndPoint);
		}

		public void Connect(string host, int port)
		{
			if (host == null)
				throw new ArgumentNullException("host");
			IPAddress[] addresses = Dns.GetHostAddresses(host);
			if (addresses.Length == 0)
				throw new SocketException((int)SocketError.HostNotFound);
			Exception last = null;
			foreach (IPAddress address in addresses)
			{
				try
				{
					Connect(new IPEndPoint(address, port));
					return;
				}
				catch (SocketException ex)
				{
					// The next address is tried; the last failure is reported if none connects.
					last = ex;
				}
			}
			throw last;
		}

		public bool Poll(int microSeconds, SocketSelectMode mode)
		{
			SelectMode selectMode;
			switch (mode)
			{
				case SocketSelectMode.SelectRead:
					selectMode = SelectMode.SelectRead;
					break;
				default:
					throw new ArgumentOutOfRangeException("mode");
			}
			return Inner.Poll(microSeconds, selectMode);
		}

		public int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			return Inner.Send(buffer, offset, count, socketFlags);
		}

		public int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			return Inner.Receive(buffer, offset, count, socketFlags);
		}

		public void Shutdown(SocketShutdown how)
		{
			Inner.Shutdown(how);
		}

		public void Close()
		{
			if (socket != null)
				socket.Close();
		}
	}
}
