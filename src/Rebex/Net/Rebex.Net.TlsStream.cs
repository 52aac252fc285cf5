using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;
using Rebex.Security.Authentication;
using Rebex.Security.Certificates;
using galnovex;

namespace Rebex.Net
{
	/// <summary>
	/// Implements the TLS transport.
	/// </summary>
	/// <remarks>
	/// <p>
	/// The <b>TlsStream</b> component implements the TLS protocol
	/// (<a href="https://tools.ietf.org/html/rfc5246">RFC 5246</a>,
	/// <a href="https://tools.ietf.org/html/rfc8446">RFC 8446</a>)
	/// as a <see cref="Stream"/> to be used to encrypt and decrypt
	/// another <see cref="Stream"/> or a connected <see cref="Socket"/>.
	/// </p>
	/// </remarks>
	internal class TlsStream : Stream, rhcdq, gwutq, ouswc
	{
		private static readonly System.Net.EndPoint LocalEndPoint = new IPEndPoint(IPAddress.Any, 0);

		private const string NotConnected = "The socket is not connected.";
		private const string NotAuthenticated = "The TlsStream is not authenticated yet.";
		private const string NotReadable = "The stream is not readable.";
		private const string NotWritable = "The stream is not writable.";
		private const string AlreadyAuthenticated = "The TlsStream is authenticated already.";
		private const string AuthenticationInProgress = "The TlsStream is currently authenticating.";

		private static int Counter;

		private readonly int instanceId;

		private readonly object syncRoot;

		private readonly ISocket transport;
		private readonly npfdn logger;
		private readonly SslSettings settings = new StreamSslSettings();
		private readonly TimeoutHelper timeouts = new TimeoutHelper();

		private TlsParameters transportParameters;
		private TlsSocket socket;

		private bool isClosed;
		private bool isAuthenticated;

		private bool isShutdown;

		private EventHandler<SslCertificateValidationEventArgs> validatingCertificate;

		bool rhcdq.pnaqo => validatingCertificate != null;

		void rhcdq.wuipt(SslCertificateValidationEventArgs e) => OnValidatingCertificate(e);

		SslSettings rhcdq.drgsf => settings;

		/// <summary>
		/// Occurs when the certificate of the remote endpoint is being validated.
		/// </summary>
		public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate
		{
			// This is a lock-free subscribe: the new delegate is published only if the field still
			// holds the value it was built from, and otherwise the combine is retried. This way no
			// concurrent add or remove is lost.
			add
			{
				EventHandler<SslCertificateValidationEventArgs> prev = validatingCertificate;
				EventHandler<SslCertificateValidationEventArgs> tmp;
				do
				{
					tmp = prev;
					EventHandler<SslCertificateValidationEventArgs> next = (EventHandler<SslCertificateValidationEventArgs>)Delegate.Combine(tmp, value);
					prev = Interlocked.CompareExchange(ref validatingCertificate, next, tmp);
				}
				while (prev != tmp);
			}
			remove
			{
				EventHandler<SslCertificateValidationEventArgs> prev = validatingCertificate;
				EventHandler<SslCertificateValidationEventArgs> tmp;
				do
				{
					tmp = prev;
					EventHandler<SslCertificateValidationEventArgs> next = (EventHandler<SslCertificateValidationEventArgs>)Delegate.Remove(tmp, value);
					prev = Interlocked.CompareExchange(ref validatingCertificate, next, tmp);
				}
				while (prev != tmp);
			}
		}

		/// <summary>
		/// The handler is copied to a local first, so a concurrent unsubscribe between the null
		/// check and the invocation cannot cause a null call.
		/// </summary>
		void OnValidatingCertificate(SslCertificateValidationEventArgs e)
		{
			var handler = validatingCertificate;
			if (handler != null)
				handler(this, e);
		}

		private EventHandler<TlsClientHelloReceivedEventArgs> clientHelloReceived;

		npfdn gwutq.alrhr => logger;

		bool gwutq.tcgnv => clientHelloReceived != null;

		void gwutq.dyjwq(TlsClientHelloReceivedEventArgs e) => OnClientHelloReceived(e);

		/// <summary>
		/// Occurs when a ClientHello message has been received from the remote client.
		/// </summary>
		public event EventHandler<TlsClientHelloReceivedEventArgs> ClientHelloReceived
		{
			add
			{
				EventHandler<TlsClientHelloReceivedEventArgs> prev = clientHelloReceived;
				EventHandler<TlsClientHelloReceivedEventArgs> tmp;
				do
				{
					tmp = prev;
					EventHandler<TlsClientHelloReceivedEventArgs> next = (EventHandler<TlsClientHelloReceivedEventArgs>)Delegate.Combine(tmp, value);
					prev = Interlocked.CompareExchange(ref clientHelloReceived, next, tmp);
				}
				while (prev != tmp);
			}
			remove
			{
				EventHandler<TlsClientHelloReceivedEventArgs> prev = clientHelloReceived;
				EventHandler<TlsClientHelloReceivedEventArgs> tmp;
				do
				{
					tmp = prev;
					EventHandler<TlsClientHelloReceivedEventArgs> next = (EventHandler<TlsClientHelloReceivedEventArgs>)Delegate.Remove(tmp, value);
					prev = Interlocked.CompareExchange(ref clientHelloReceived, next, tmp);
				}
				while (prev != tmp);
			}
		}

		void OnClientHelloReceived(TlsClientHelloReceivedEventArgs e)
		{
			var handler = clientHelloReceived;
			if (handler != null)
				handler(this, e);
		}

		private TlsStream()
		{
			// Interlocked.Increment keeps instance ids unique even when streams are created
			// concurrently.
			instanceId = Interlocked.Increment(ref Counter);
			toString = $"{GetType().Name}({instanceId})";

			syncRoot = new object();
			logger = new npfdn(GetType(), instanceId, null);

			// By default, every TLS version from 1.0 to 1.3 is offered; the Parameters setter can
			// narrow this before authentication starts.
			transportParameters = new TlsParameters()
			{
				Version = TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12 | TlsVersion.TLS13
			};
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TlsStream"/> class over a connected socket.
		/// </summary>
		/// <param name="socket">The socket to use.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="socket"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</exception>
		/// <exception cref="System.ArgumentException"><paramref name="socket"/> is not connected.</exception>
		public TlsStream(Socket socket)
			: this()
		{
			if (socket == null)
				throw new ArgumentNullException(nameof(socket));

			if (!socket.Connected)
				throw new ArgumentException(NotConnected, nameof(socket));

			transport = new SocketStream(socket);
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TlsStream"/> class over a stream.
		/// </summary>
		/// <param name="stream">The stream to use.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="stream"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</exception>
		/// <exception cref="System.ArgumentException"><paramref name="stream"/> is not readable or writable.</exception>
		public TlsStream(Stream stream)
				: this()
		{
			if (stream == null)
				throw new ArgumentNullException(nameof(stream));

			if (!stream.CanRead)
				throw new ArgumentException(NotReadable, nameof(stream));

			if (!stream.CanWrite)
				throw new ArgumentException(NotWritable, nameof(stream));

			// A plain stream has no network endpoints, so both the local and remote endpoints are
			// reported as the IPAddress.Any, port 0 placeholder.
			transport = new StreamWrapper(stream, LocalEndPoint, LocalEndPoint);
		}

		/// <summary>
		/// Gets a value specifying whether <see cref="T:Rebex.Net.TlsStream" />
		/// is an <b>Authentication Client</b> or an <b>Authentication Server</b>.
		/// </summary>
		/// <value><c>true</c> if the <c>TlsStream</c> is an <b>Authentication Server</b>,
		/// otherwise <c>false</c>.</value>
		public virtual bool IsServer
		{
			get
			{
				EnsureNotDisposed();
				return (socket is TlsServerSocket);
			}
		}

		/// <summary>
		/// Gets a value specifying whether <see cref="T:Rebex.Net.TlsStream" />
		/// has been authenticated.
		/// </summary>
		/// <value><c>true</c> if the <c>TlsStream</c> has been authenticated,
		/// otherwise <c>false</c>.</value>
		public virtual bool IsAuthenticated
		{
			get
			{
				EnsureNotDisposed();
				return isAuthenticated;
			}
		}

		/// <summary>
		/// Gets or sets the parameters used by this <see cref="T:Rebex.Net.TlsStream" />
		/// to negotiate the TLS session.
		/// </summary>
		/// <remarks>
		/// Setting <c>null</c> assigns a default <see cref="TlsParameters"/> object.
		/// The parameters cannot be changed once authentication has started.
		/// </remarks>
		public TlsParameters Parameters
		{
			get
			{
				EnsureNotDisposed();
				return transportParameters;
			}
			set
			{
				lock (syncRoot)
				{
					EnsureNotDisposed();
					EnsureNotAuthenticated();
					// Assigning null resets the parameters to a fresh TlsParameters object rather
					// than leaving the stream with no parameters.
					transportParameters = value ?? new TlsParameters();
				}
			}
		}

		/// <summary>
		/// Gets or sets the log writer to which to write the debug log.
		/// </summary>
		/// <value>The <see cref="Rebex.ILogWriter"/> to write the debug log to.</value>
		public ILogWriter LogWriter
		{
			get
			{
				EnsureNotDisposed();
				return logger.noawt;
			}
			set
			{
				EnsureNotDisposed();
				logger.noawt = value;
			}
		}

		/// <summary>
		/// Gets the cipher used by this <see cref="T:Rebex.Net.TlsStream" />.
		/// </summary>
		public TlsCipher Cipher
		{
			get
			{
				EnsureNotDisposed();
				return socket != null ? socket.Cipher : TlsCipher.okhtk;
			}
		}

		/// <summary>
		/// Contains the selected Application Protocol identifier
		/// or <c>null</c> when it was not selected.
		/// </summary>
		public string ApplicationProtocol
		{
			get
			{
				EnsureNotDisposed();
				return socket?.ApplicationProtocol;
			}
		}

		/// <summary>
		/// Gets the certificate chain of the remote endpoint, or <c>null</c> if not available.
		/// </summary>
		public virtual CertificateChain RemoteCertificate
		{
			get
			{
				EnsureNotDisposed();
				if (socket != null)
				{
					// Which certificate is "remote" depends on the role: a server's peer presents
					// the client certificate, and a client's peer presents the server certificate.
					switch (socket.Entity)
					{
						case TlsConnectionEnd.Server:
							return socket.ClientCertificate;
						case TlsConnectionEnd.Client:
							return socket.ServerCertificate;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the certificate chain of the local endpoint, or <c>null</c> if not available.
		/// </summary>
		public virtual CertificateChain LocalCertificate
		{
			get
			{
				EnsureNotDisposed();
				if (socket != null)
				{
					switch (socket.Entity)
					{
						case TlsConnectionEnd.Server:
							return socket.ServerCertificate;
						case TlsConnectionEnd.Client:
							return socket.ClientCertificate;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The stream is readable only after authentication has completed; before that, Read
		/// throws.
		/// </summary>
		override public bool CanRead
		{
			get
			{
				EnsureNotDisposed();
				return isAuthenticated;
			}
		}

		override public bool CanSeek
		{
			get
			{
				EnsureNotDisposed();
				return false;
			}
		}

		/// <summary>
		/// Writes are allowed only between successful authentication and Shutdown.
		/// </summary>
		override public bool CanWrite
		{
			get
			{
				EnsureNotDisposed();
				return isAuthenticated && !isShutdown;
			}
		}

		override public bool CanTimeout
		{
			get
			{
				EnsureNotDisposed();
				return true;
			}
		}

		override public long Length
		{
			get
			{
				EnsureNotDisposed();
				throw new NotSupportedException();
			}
		}

		override public long Position
		{
			get
			{
				EnsureNotDisposed();
				throw new NotSupportedException();
			}
			set
			{
				EnsureNotDisposed();
				throw new NotSupportedException();
			}
		}

		override public int ReadTimeout
		{
			get
			{
				EnsureNotDisposed();
				return timeouts.Receive;
			}
			set
			{
				EnsureNotDisposed();
				SetTimeout(value, true);
			}
		}

		override public int WriteTimeout
		{
			get
			{
				EnsureNotDisposed();
				return timeouts.Send;
			}
			set
			{
				EnsureNotDisposed();
				SetTimeout(value, false);
			}
		}

		private void SetTimeout(int timeout, bool receive)
		{
			// Zero and -1 are accepted as "no timeout" values; any other positive value below 1000
			// is rejected, so the smallest finite timeout is one second. For example, 500 throws,
			// while 0, -1 and 1500 are accepted.
			if (timeout < -1 || (timeout > 0 && timeout < 1000))
				throw DotNetExtensions.CreateArgumentOutOfRangeException("value", timeout, "Timeout is out of range of valid values.");

			lock (syncRoot)
			{
				if (receive)
				{
					timeouts.Receive = timeout;
				}
				else
				{
					timeouts.Send = timeout;
				}
				// Timeouts may be set before the TLS socket exists; Apply does nothing while
				// socket is null, and CreateSocket applies the stored values once the socket is
				// created.
				timeouts.Apply(socket);
			}
		}

		/// <summary>
		/// Flush does nothing because data is handed to the TLS socket on every Write call.
		/// </summary>
		override public void Flush()
		{
			EnsureNotDisposed();
		}

		/// <summary>
		/// Asynchronously clears all buffers for the <see cref="TlsStream"/>.
		/// </summary>
		/// <param name="cancellationToken"> The <see cref="System.Threading.CancellationToken"/>
		/// used to propagate notification that the operation should be canceled.</param>
		/// <returns>Task for asynchronous operation.</returns>
		override public Task FlushAsync(CancellationToken cancellationToken)
		{
			EnsureNotDisposed();
			EnsureAuthenticated();
			cancellationToken.ThrowIfCancellationRequested();
			return TaskResult.Completed;
		}

		override public long Seek(long offset, SeekOrigin origin)
		{
			EnsureNotDisposed();
			throw new NotSupportedException();
		}

		override public void SetLength(long value)
		{
			EnsureNotDisposed();
			throw new NotSupportedException();
		}

		override public int Read(byte[] buffer, int offset, int count)
		{
			EnsureNotDisposed();
			EnsureAuthenticated();

			try
			{
				return socket.Receive(buffer, offset, count);
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// The loop continues until Send has taken the whole segment, because a single Send may
		/// accept fewer bytes than requested. For example, for 10000 bytes with 4096 accepted per
		/// call, the loop sends 4096, then 4096, then 1808.
		/// </summary>
		override public void Write(byte[] buffer, int offset, int count)
		{
			EnsureNotDisposed();
			EnsureAuthenticated();

			try
			{
				BufferSegment<byte> segment = buffer.ToArraySegment(offset, count);
				// A zero count skips the loop and nothing is sent.
				while (segment.Count > 0)
				{
					int sent = socket.Send((ArraySegment<byte>)segment);
					segment = segment.SetOffset(sent);
				}
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// Authenticates the local side as an <b>Authentication Client</b>.
		/// </summary>
		/// <param name="serverName">
		/// The server name, used as <see cref="TlsClientSettings.TargetName"/> value.
		/// </param>
		public void AuthenticateAsClient(string serverName) =>
			AuthenticateAsClient(new TlsClientSettings { TargetName = serverName });

		/// <summary>
		/// Authenticates the local side as an <b>Authentication Client</b>.
		/// </summary>
		/// <param name="settings">The client settings to use.</param>
		public virtual void AuthenticateAsClient(TlsClientSettings settings)
		{
			CreateSocket(TlsConnectionEnd.Client, settings, null);

			AuthenticateCore();
		}

		/// <summary>
		/// isAuthenticated becomes true only after Negotiate succeeds. If negotiation fails, socket
		/// stays non-null, so later authenticate calls report that authentication is in progress,
		/// and data calls keep failing as not authenticated.
		/// </summary>
		void AuthenticateCore()
		{
			try
			{
				socket.Negotiate();
				this.isAuthenticated = true;
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// Authenticates the local side as an <b>Authentication Server</b>.
		/// </summary>
		/// <param name="serverCertificate"> The <b>Authentication Server</b> certificate.</param>
		public void AuthenticateAsServer(CertificateChain serverCertificate)
		{
			if (serverCertificate == null)
				throw new ArgumentNullException(nameof(serverCertificate));

			AuthenticateAsServer(new TlsServerSettings() { ServerCertificate = serverCertificate });
		}

		/// <summary>
		/// Authenticates the local side as an <b>Authentication Server</b>.
		/// </summary>
		/// <param name="settings">The server settings to use.</param>
		public virtual void AuthenticateAsServer(TlsServerSettings settings)
		{
			CreateSocket(TlsConnectionEnd.Server, null, settings);

			AuthenticateCore();
		}

		/// <summary>
		/// Creates the role-specific TLS socket and builds its negotiation parameters. The state
		/// check and the socket assignment share the lock, so a second authenticate call fails
		/// instead of replacing the socket. The parameter setup runs outside the lock and reads
		/// transportParameters, so the Parameters setter is blocked by EnsureNotAuthenticated from
		/// this point on.
		/// </summary>
		private void CreateSocket(TlsConnectionEnd end, TlsClientSettings clientSettings, TlsServerSettings serverSettings)
		{
			TlsServerSocket server = null;
			lock (syncRoot)
			{
				EnsureNotDisposed();
				EnsureNotAuthenticated();
				switch (end)
				{
					case TlsConnectionEnd.Server:
						socket = server = new TlsServerSocket(transport);
						break;
					case TlsConnectionEnd.Client:
						socket = new TlsClientSocket(transport);
						break;
					default:
						throw DotNetExtensions.CreateArgumentOutOfRangeException(nameof(end), end, "Argument is out of range of valid values.");
				}
				// Carries over any timeouts that were set before authentication started.
				timeouts.Apply(socket);
			}

			// Settings from the stream-level defaults are resolved first; the per-call client or
			// server settings below then override individual fields.
			TlsParameters param = settings.GetTlsParameters(transportParameters, this, null, message => new TlsException(message));

			param.Entity = end;

			if (server != null)
			{
				// The server socket is wrapped together with any handler the caller supplied, so
				// the ClientHelloReceived event is raised and the caller's own handler can still
				// take part.
				param.ClientHelloHandler = new TlsClientHelloHandler(server, this, transportParameters.ClientHelloHandler);
			}

			if (clientSettings != null)
			{
				if (clientSettings.TargetName != null)
				{
					param.CommonName = clientSettings.TargetName;
				}

				if (clientSettings.ClientCertificates != null)
				{
					// The supplied client certificates are chained in front of any existing
					// request handler rather than replacing it.
					param.CertificateRequestHandler = new ClientCertificatePassedHandler(clientSettings.ClientCertificates, param.CertificateRequestHandler);
				}

				if (clientSettings.applicationLayerProtocols != null)
				{
					param.SetApplicationLayerProtocols(clientSettings.applicationLayerProtocols);
				}
			}

			if (serverSettings != null)
			{
				if (serverSettings.ServerCertificate != null)
				{
					param.ServerCertificates = new[] { serverSettings.ServerCertificate };
				}

				if (serverSettings.certificatePolicy.HasValue)
				{
					param.CertificatePolicy = serverSettings.certificatePolicy.Value;
				}

				if (serverSettings.acceptableAuthorities != null)
				{
					param.AcceptableAuthorities = serverSettings.acceptableAuthorities;
				}
			}

			// Parameters and the log writer are assigned last, after every override has been
			// applied, because Negotiate uses whatever is set here.
			socket.Parameters = param;
			socket.LogWriter = logger;
		}

		/// <summary>
		/// Disables sends on the TLS session (close_notify alert is sent).
		/// </summary>
		public virtual void Shutdown()
		{
			EnsureNotDisposed();
			EnsureAuthenticated();

			try
			{
				socket.Shutdown(SocketShutdown.Send);
				isShutdown = true;
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// The APM methods run on top of the task-based private ReadAsync and WriteAsync and only
		/// adapt them to IAsyncResult.
		/// </summary>
		override public IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			EnsureNotDisposed();
			EnsureAuthenticated();

			var result = ReadAsync((ArraySegment<byte>)buffer.ToArraySegment(offset, count));
			return result.AsyncResult(callback, state);
		}

		override public int EndRead(System.IAsyncResult asyncResult)
		{
			return asyncResult.EndFunc<int>();
		}

		override public IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			EnsureNotDisposed();
			EnsureAuthenticated();

			var result = WriteAsync(buffer.ToArraySegment(offset, count));
			return result.AsyncResult(callback, state);
		}

		override public void EndWrite(IAsyncResult asyncResult)
		{
			asyncResult.EndAction();
		}

		override public Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
		{
			EnsureNotDisposed();
			EnsureAuthenticated();
			cancellationToken.ThrowIfCancellationRequested();

			return ReadAsync(new ArraySegment<byte>(buffer, offset, count));
		}

		override public Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
		{
			EnsureNotDisposed();
			EnsureAuthenticated();
			cancellationToken.ThrowIfCancellationRequested();

			return WriteAsync(buffer.ToArraySegment(offset, count));
		}

		/// <summary>
		/// Asynchronously authenticates the local side as an <b>Authentication Server</b>.
		/// </summary>
		/// <param name="serverCertificate">The <b>Authentication Server</b> certificate.</param>
		/// <returns>Task for asynchronous operation.</returns>
		public Task AuthenticateAsServerAsync(CertificateChain serverCertificate)
		{
			return AuthenticateAsServerAsync(new TlsServerSettings() { ServerCertificate = serverCertificate }, CancellationToken.None);
		}

		/// <summary>
		/// Asynchronously authenticates the local side as an <b>Authentication Server</b>.
		/// </summary>
		/// <param name="settings">The server settings to use.</param>
		/// <returns>Task for asynchronous operation.</returns>
		public Task AuthenticateAsServerAsync(TlsServerSettings settings)
		{
			return AuthenticateAsServerAsync(settings, CancellationToken.None);
		}

		/// <summary>
		/// Asynchronously authenticates the local side as an <b>Authentication Server</b>.
		/// </summary>
		/// <param name="settings">The server settings to use.</param>
		/// <param name="cancellationToken">The <see cref="System.Threading.CancellationToken"/>
		/// used to propagate notification that the operation should be canceled.</param>
		/// <returns>Task for asynchronous operation.</returns>
		public virtual Task AuthenticateAsServerAsync(TlsServerSettings settings, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();
			CreateSocket(TlsConnectionEnd.Server, null, settings);
			return AuthenticateCoreAsync();
		}

		/// <summary>
		/// Asynchronously authenticates the local side as an <b>Authentication Client</b>.
		/// </summary>
		/// <param name="targetHost">The server name to use.</param>
		/// <returns>Task for asynchronous operation.</returns>
		public Task AuthenticateAsClientAsync(string targetHost)
		{
			return AuthenticateAsClientAsync(new TlsClientSettings { TargetName = targetHost }, CancellationToken.None);
		}

		/// <summary>
		/// Asynchronously authenticates the local side as an <b>Authentication Client</b>.
		/// </summary>
		/// <param name="settings">The client settings to use.</param>
		/// <returns>Task for asynchronous operation.</returns>
		public Task AuthenticateAsClientAsync(TlsClientSettings settings)
		{
			return AuthenticateAsClientAsync(settings, CancellationToken.None);
		}

		/// <summary>
		/// Asynchronously authenticates the local side as an <b>Authentication Client</b>.
		/// </summary>
		/// <param name="settings">The client settings to use.</param>
		/// <param name="cancellationToken">The <see cref="System.Threading.CancellationToken"/>
		/// used to propagate notification that the operation should be canceled.</param>
		/// <returns>Task for asynchronous operation.</returns>
		public virtual Task AuthenticateAsClientAsync(TlsClientSettings settings, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();
			CreateSocket(TlsConnectionEnd.Client, settings, null);
			return AuthenticateCoreAsync();
		}

		async Task AuthenticateCoreAsync()
		{
			try
			{
				await socket.NegotiateAsync().ConfigureAwait(false);

				this.isAuthenticated = true;
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// Asynchronously closes the <see cref="TlsStream"/> and releases the resources associated with it.
		/// </summary>
		/// <returns>Task for asynchronous operation.</returns>
		public virtual Task CloseAsync()
		{
			if (isClosed)
				return TaskResult.Completed;

			try
			{
				lock (syncRoot)
				{
					if (isClosed)
						return TaskResult.Completed;
					isClosed = true;
				}
				// Any exception raised while starting the close is logged and swallowed, so
				// closing never throws synchronously.
				return CloseCoreAsync();
			}
			catch (Exception e)
			{
				logger.okazy(LogLevel.Debug, "TLS", vsbil.yaxws("Error when closing TlsStream: {0}", e));
			}
			return TaskResult.Completed;
		}

		async Task CloseCoreAsync()
		{
			// When authentication never began, there is no TLS socket, so the underlying transport
			// is closed directly instead.
			TlsSocket s = socket;
			if (socket != null)
				await s.DisposeAsync().ConfigureAwait(false);
			else
				transport.Close();
		}

		/// <summary>
		/// Asynchronously disables sends on the TLS session.
		/// The TLS protocol termination procedure is performed (close_notify alert is sent).
		/// </summary>
		/// <returns>Task for asynchronous operation.</returns>
		public virtual Task ShutdownAsync()
		{
			EnsureNotDisposed();
			EnsureAuthenticated();
			return ShutdownCoreAsync();
		}

		async Task ShutdownCoreAsync()
		{
			try
			{
				await socket.ShutdownAsync().ConfigureAwait(false);

				isShutdown = true;
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// Asynchronously receives data on an authenticated <see cref="TlsStream" />.
		/// </summary>
		/// <param name="buffer">The storage location for the received data.</param>
		/// <returns>Task for asynchronous operation.
		/// The task result contains the number of bytes received.</returns>
		async Task<int> ReadAsync(ArraySegment<byte> buffer)
		{
			try
			{
				return await socket.ReceiveAsync(buffer).ConfigureAwait(false);
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// Asynchronously writes all data from the specified buffer.
		/// </summary>
		/// <param name="buffer">The buffer containing the data to write.</param>
		async Task WriteAsync(BufferSegment<byte> buffer)
		{
			// Mirrors the synchronous Write loop: it keeps sending until the segment is empty.
			try
			{
				while (buffer.Count > 0)
				{
					int sent = await socket.SendAsync((ArraySegment<byte>)buffer).ConfigureAwait(false);
					buffer = buffer.SetOffset(sent);
				}
			}
			catch (TlsException e)
			{
				HandleException(e);
				throw;
			}
		}

		/// <summary>
		/// Turns the timeout forms of a TLS failure into a TimeoutException, so callers see the
		/// standard stream timeout type. If no timeout is found, the method returns and each caller
		/// rethrows the original TlsException.
		/// </summary>
		private void HandleException(TlsException e)
		{
			if (e.Status == NetworkSessionExceptionStatus.Timeout)
			{
				throw new TimeoutException("The operation has timed out.", e);
			}

			// Walks the whole inner-exception chain, because the timeout may be wrapped several
			// levels deep by the TLS layer.
			for (Exception ex = e; ex != null; ex = ex.InnerException)
			{
				if (ex is TimeoutException)
				{
					throw new TimeoutException("The operation has timed out.", ex);
				}

				if (ex is TlsException tlsEx && tlsEx.Status == NetworkSessionExceptionStatus.Timeout)
				{
					throw new TimeoutException("The operation has timed out.", tlsEx);
				}

				// Socket error 10060 is WSAETIMEDOUT, the Windows Sockets code for a connection or
				// operation that timed out.
				if (ex is SocketException socketEx && SocketHelper.GetErrorCode(socketEx) == 10060)
				{
					throw new TimeoutException("The operation has timed out.", socketEx);
				}
			}
		}

		/// <summary>
		/// The hash code is the per-process instance counter, so it stays stable for the object's
		/// lifetime and matches the number shown in ToString.
		/// </summary>
		public override int GetHashCode()
		{
			return instanceId;
		}

		readonly string toString;

		public override string ToString()
		{
			return toString;
		}

		/// <summary>
		/// Releases all resources used by this <see cref="Rebex.Net.TlsStream"/>.
		/// </summary>
		/// <param name="disposing"><c>true</c> if called from <see cref="Stream.Dispose()"/> method whereas <c>false</c> if called from class destructor.</param>
		protected override void Dispose(bool disposing)
		{
			// isClosed is shared with CloseAsync, so whichever close runs first does the work and
			// the other returns without doing anything. Exceptions during closing are logged and
			// not propagated.
			if (disposing)
			{
				try
				{
					TlsSocket s;
					lock (syncRoot)
					{
						if (isClosed)
							return;
						isClosed = true;
						s = socket;
					}
					if (s != null)
						s.Close();
					else
						transport.Close();
				}
				catch (Exception e)
				{
					logger.okazy(LogLevel.Debug, "TLS", vsbil.yaxws("Error when closing TlsStream: {0}", e));
				}
			}
			base.Dispose(disposing);
		}

		void EnsureNotDisposed()
		{
			if (isClosed)
				throw new ObjectDisposedException(GetType().Name);
		}

		void EnsureAuthenticated()
		{
			if (socket == null || !this.isAuthenticated)
				throw new InvalidOperationException(NotAuthenticated);
		}

		/// <summary>
		/// A non-null socket means authentication has started, even if it failed, so a new attempt
		/// on this instance is always refused.
		/// </summary>
		void EnsureNotAuthenticated()
		{
			if (socket != null)
			{
				if (this.isAuthenticated)
					throw new InvalidOperationException(AlreadyAuthenticated);
				else
					throw new InvalidOperationException(AuthenticationInProgress);
			}
		}

		/// <summary>
		/// Returns the TLS channel binding of the specified type.
		/// </summary>
		/// <param name="bindingType">
		/// The <see cref="ChannelBindingType" /> specifying the TLS channel binding type.
		/// </param>
		/// <exception cref="System.ObjectDisposedException">
		/// The instance has been disposed.
		/// </exception>
		public ChannelBinding GetChannelBinding(ChannelBindingType bindingType)
		{
			return ((ouswc)this).cvptj(ChannelBindingSpecification.FromType(bindingType));
		}

		/// <summary>
		/// Determines if the connection can provide TLS channel binding of the specified type.
		/// </summary>
		/// <param name="bindingType">
		/// The <see cref="ChannelBindingType" /> specifying the TLS channel binding type.
		/// </param>
		/// <exception cref="System.ObjectDisposedException">
		/// The instance has been disposed.
		/// </exception>
		public bool HasChannelBinding(ChannelBindingType bindingType)
		{
			return ((ouswc)this).crhvw(ChannelBindingSpecification.FromType(bindingType));
		}

		ChannelBinding ouswc.cvptj(ChannelBindingSpecification bindingSpecification)
		{
			EnsureNotDisposed();
			if (bindingSpecification == null)
				throw new ArgumentNullException(nameof(bindingSpecification));

			// Before authentication, or when the socket does not support bindings, an empty
			// binding is returned instead of throwing.
			var bindingFunctionality = socket as ouswc;
			if (bindingFunctionality == null)
				return ChannelBinding.CreateEmpty(bindingSpecification);

			return bindingFunctionality.cvptj(bindingSpecification);
		}

		bool ouswc.crhvw(ChannelBindingSpecification bindingSpecification)
		{
			EnsureNotDisposed();
			if (bindingSpecification == null)
				throw new ArgumentNullException(nameof(bindingSpecification));

			var bindingFunctionality = socket as ouswc;
			return bindingFunctionality != null && bindingFunctionality.crhvw(bindingSpecification);
		}

		private class StreamSslSettings : SslSettings
		{
			/// <summary>
			/// Returns no channel binding specification, so this stream's settings never request a
			/// binding by themselves.
			/// </summary>
			internal override ChannelBindingSpecification GetChannelBindingSpecification()
			{
				return null;
			}
		}

		private class TimeoutHelper
		{
			/// <summary>
			/// -1 means an infinite wait, the same convention that Stream timeouts use.
			/// </summary>
			private const int DefaultTimeout = -1;

			private int receive = DefaultTimeout;
			private int send = DefaultTimeout;

			public int Receive
			{
				get { return receive; }
				set { receive = value; }
			}

			public int Send
			{
				get { return send; }
				set { send = value; }
			}

			public void Apply(TlsSocket socket)
			{
				if (socket != null)
				{
					socket.ReceiveTimeout = Receive;
					socket.SendTimeout = Send;
				}
			}
		}
	}
}
