using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Rebex.Net;

#pragma warning disable CS1591

namespace galnovex
{
    /// <summary>
    /// Handling input/output over .NET Stream.
    /// </summary>
    internal class StreamSocket : StreamChannel, ISocket
    {
        /// <summary>
        /// Local endpoint.
        /// </summary>
        private readonly EndPoint localEndPoint;

        /// <summary>
        /// Remote endpoint.
        /// </summary>
        private readonly EndPoint remoteEndPoint;

        /// <summary>
        /// I/O timeout.
        /// </summary>
        private int timeout;

        /// <summary>
        /// Wraps the <paramref name="stream"/> with <see cref="ISocket"/> properties to support
        /// <see cref="ISocket.LocalEndPoint"/> and <see cref="ISocket.RemoteEndPoint"/> using specified endpoints.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> object to wrap.</param>
        /// <param name="localEndPoint">The <see cref="ISocket.LocalEndPoint"/>.</param>
        /// <param name="remoteEndPoint">The <see cref="ISocket.RemoteEndPoint"/>.</param>
        public StreamSocket(Stream stream, EndPoint localEndPoint, EndPoint remoteEndPoint) : base(stream)
        {
            // Both endpoints are required because the socket properties return them without
            // checking for null.
            if (localEndPoint == null)
                throw new ArgumentNullException(nameof(localEndPoint));

            if (remoteEndPoint == null)
                throw new ArgumentNullException(nameof(remoteEndPoint));

            this.localEndPoint = localEndPoint;
            this.remoteEndPoint = remoteEndPoint;
        }

        /// <summary>
        /// I/O timeout.
        /// </summary>
        public int Timeout
        {
            // The value is only stored and returned here; nothing in this class applies it to the
            // reads or writes.
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// Gets a value that indicates whether the socket is connected. Always returns <c>true</c>.
        /// </summary>
        public bool Connected => true;

        /// <summary>
        /// The <see cref="EndPoint"/> associated a stream object.
        /// </summary>
        public EndPoint LocalEndPoint => localEndPoint;

        /// <summary>
        /// The <see cref="EndPoint"/> associated with the peer stream object.
        /// </summary>
        public EndPoint RemoteEndPoint => remoteEndPoint;

        /// <summary>
        /// Closes the socket. This operation will be done even if the socket is not connected.
        /// </summary>
        void ISocket.Close()
        {
            // Closing disposes the wrapped stream, and a repeated close passes through the
            // disposed flag.
            Dispose();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        void ISocket.Connect(EndPoint remoteEndPoint)
        {
            // A wrapped stream is already connected, so a new connection cannot be made through
            // it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        void ISocket.Connect(string host, int port)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        bool ISocket.Poll(int microSeconds, SocketSelectMode mode)
        {
            // Polling has no meaning over a plain stream, so callers must use the asynchronous
            // receive and send instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags)
        {
            // Only the asynchronous receive is available; this synchronous overload always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags)
        {
            // Only the asynchronous send is available; this synchronous overload always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        void ISocket.Shutdown(SocketShutdown how)
        {
            // Shutdown with a direction is not supported; the asynchronous shutdown of the channel
            // is used instead.
            throw new NotSupportedException();
        }
    }
}
