namespace Rebex.Net
{
	using System;
	using System.Net;
	using System.Threading.Tasks;

	using galnovex;

	using Rebex;

	/// <summary>
	/// Securely encrypts and transfers data over stream-based sockets.
	/// </summary>
	internal class TlsClientSocket : Rebex.Net.TlsSocket, galnovex.rhcdq
	{
		private const string SocketTypeName = "TlsClientSocket";

		private const string ConnectAsyncNotSupported = "ConnectAsync method is not supported.";
		private const string ConnectNotSupported = "Connect method is not supported.";
		private const string SocketAlreadyConnectedMsg = "Socket is already connected.";
		private const string OnlyIpDnsEndpointsSupportedMsg = "Only IP and DNS endpoints are supported.";

		private readonly ISocket innerSocket;
		private TlsParameters settings;
		private readonly SslSettings xSettings;
		private string serverName;
		private galnovex.rhmoy<galnovex.fdgjq> platform;

		private static readonly Func<IAsyncResult, galnovex.njvcl> EndSocketConnectFunc = new Func<IAsyncResult, galnovex.njvcl>(EndSocketConnect);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TlsClientSocket"/> class.
		/// </summary>
		public TlsClientSocket() : this(new galnovex.ilcdr())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TlsClientSocket"/> class
		/// with the specified value.
		/// </summary>
		/// <param name="socket">The unsecured <see cref="System.Net.Sockets.Socket"/> used to create the secure <b>TlsClientSocket</b>.</param>
		public TlsClientSocket(System.Net.Sockets.Socket socket)
			: this(new ilcdr(socket))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TlsClientSocket"/> class
		/// with the specified <see cref="ISocket"/>.
		/// </summary>
		/// <param name="sock">The <see cref="ISocket"/> used to create the secure <b>TlsClientSocket</b>.</param>
		internal TlsClientSocket(ISocket sock) : base(sock, true, galnovex.mbbkt.ljiuj)
		{
			this.platform = default(galnovex.rhmoy<galnovex.fdgjq>);
			this.innerSocket = sock;
			// By default TLS 1.0 through 1.3 are enabled; SSL 3.0 is left out.
			this.settings = new TlsParameters { Version = TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12 | TlsVersion.TLS13 };
			this.xSettings = new SslClientSocketSettings();
		}

		/// <summary>
		/// Sets the settings used for the next negotiation.
		/// </summary>
		/// <param name="value"><see cref="TlsParameters"/> to use for negotiation.</param>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null" /></exception>
		internal override void ajjnp(TlsParameters value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			this.settings = value;
		}

		/// <summary>
		/// Gets the negotiation settings.
		/// </summary>
		/// <value>The <see cref="TlsParameters"/> instance which will be used for next negotiation.</value>
		internal override TlsParameters gumjj()
		{
			return settings;
		}

		/// <summary>
		/// Starts TLS negotiation with the current settings,
		/// or only logs the start of a renegotiation.
		/// </summary>
		/// <param name="asyncNegotiation"><see langword="true"/> for a renegotiation; otherwise, <see langword="false" />.</param>
		internal override void zqepg(bool asyncNegotiation)
		{
			// A renegotiation is only logged here; no settings are checked or applied.
			if (asyncNegotiation)
			{
				jrfaa.okazy(LogLevel.Info, "TLS", "Starting TLS renegotiation.");
				return;
			}

			this.CheckLicense();

			// Checks and changes are made on a copy, so the settings stored by ajjnp are not
			// altered by the verifier wrapper or the filled-in common name.
			TlsParameters ext_settings = settings.Clone();

			if (ext_settings.Entity != TlsConnectionEnd.Client)
			{
				throw new TlsException("TlsClientSocket only supports client-side TLS.");
			}

			// SSL 3.0 in the version flags is rejected unless AllowDeprecatedVersions is set.
			if (((ext_settings.Version & TlsVersion.SSL30) != 0) && !ext_settings.AllowDeprecatedVersions)
			{
				throw new TlsException("SSL 3.0 has been deprecated by RFC 7568 and is prohibited by default. Use AllowDeprecatedVersions setting to override this.");
			}

			// The configured verifier is wrapped together with this socket, so the
			// ValidatingCertificate event can take part in validation.
			ext_settings.CertificateVerifier = new galnovex.wpvce(this, ext_settings.CertificateVerifier);

			// When no common name is set, the host from the last successful connect is used;
			// before any connect serverName is still null.
			if (galnovex.vsbil.osszu(ext_settings.CommonName))
			{
				ext_settings.CommonName = serverName;
			}

			jrfaa.okazy(LogLevel.Info, "TLS", "Starting TLS negotiation.");
			base.ajjnp(ext_settings);
		}

		internal override galnovex.pljrc xcrmi()
		{
			return galnovex.zgrvc.qojom();
		}

		private void CheckLicense()
		{
			galnovex.pljrc iAssembly = this.xcrmi();
			galnovex.fdgjq lib_state;
			// The result is stored after the first successful check, so later calls return early
			// and skip the check and its logging.
			if (platform.HasValue)
			{
				lib_state = platform.Value();
				return;
			}

			try
			{
				platform = (galnovex.rhmoy<galnovex.fdgjq>)(lib_state = galnovex.owsgh.buubg(iAssembly));
			}
			catch (galnovex.ndyyn e)
			{
				jrfaa.okazy(LogLevel.Error, "Info", e.Message);
				throw new TlsException(e.Message);
			}

			LogWriterBase.mkwel(LogWriter, iAssembly, lib_state, GetType(), zfoiu);
		}

		#region Connect

		/// <summary>
		/// Begins an asynchronous request for a remote host connection.
		/// </summary>
		/// <param name="remoteEP">The <see cref="EndPoint"/> that represents the remote device.</param>
		/// <returns>A <see cref="Task"/> representing the result of the asynchronous operation.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="remoteEP"/> is <see langword="null"/>.</exception>
		/// <exception cref="InvalidOperationException">The socket is already connected.</exception>
		/// <exception cref="InvalidOperationException">The socket's endpoint is not IP or DNS endpoint.</exception>
		/// <remarks>
		/// <para>
		/// The asynchronous execution of this method ends when the connection is complete
		/// or has failed.
		/// </para>
		/// </remarks>
		public async Task ConnectAsync(EndPoint remoteEP)
		{
			this.wdmyd();

			if (remoteEP == null)
				throw new ArgumentNullException("remoteEP");

			if (this.innerSocket.Connected)
				throw new InvalidOperationException(SocketAlreadyConnectedMsg);

			IPEndPoint ipEndpoint = remoteEP as IPEndPoint;

			string hostname;
			int endPort;

			if (ipEndpoint != null)
			{
				// For an IP endpoint the address text becomes the host name, and it later becomes
				// the default common name.
				hostname = ipEndpoint.Address.ToString();
				endPort = ipEndpoint.Port;
				this.CheckLicense();
			}
			else
			{
				DnsEndPoint dnsEndpoint = remoteEP as DnsEndPoint;
				if (dnsEndpoint == null)
					throw new InvalidOperationException(OnlyIpDnsEndpointsSupportedMsg);

				hostname = dnsEndpoint.Host;
				endPort = dnsEndpoint.Port;

				// A host that parses directly needs no DNS lookup; null here means it must be
				// resolved.
				ipEndpoint = galnovex.vogzk.ibfpm(hostname, endPort);
				this.CheckLicense();
				if (ipEndpoint == null)
				{
					galnovex.oasry.jvivi(this.jrfaa, LogLevel.Info, "Info", "Resolving '{0}'.", hostname);
					// DNS resolution runs as a Begin/End pair wrapped in a task, so the calling
					// thread does not block.
					IPHostEntry hostEntry = await galnovex.gxrzd.rlszy<IPHostEntry>(callback => galnovex.vogzk.owyxc(hostname, callback), galnovex.vogzk.tiosh).ConfigureAwait(false);
					ipEndpoint = galnovex.vogzk.uzmld(hostEntry, endPort);
				}
			}

			// Only the built-in socket wrapper can connect here; any other ISocket is rejected.
			ilcdr genericSocket = this.innerSocket as ilcdr;
			if (genericSocket == null)
				throw new InvalidOperationException(ConnectAsyncNotSupported);

			galnovex.oasry.vpsme(this.jrfaa, LogLevel.Info, "Info", "Connecting to {0}:{1} using {2}.",
				new object[] { ipEndpoint.Address, endPort, SocketTypeName });

			System.Net.Sockets.Socket socket = genericSocket.ierwz;
			// The underlying socket is created on demand with the resolved address's family, so
			// IPv4 and IPv6 targets both work.
			if (socket == null)
				genericSocket.kegzp(ipEndpoint.AddressFamily);
			socket = genericSocket.ierwz;
			if (socket == null)
				throw new InvalidOperationException(ConnectAsyncNotSupported);

			// The socket is passed as the async state so the static EndSocketConnect can finish
			// the connect without a closure.
			await galnovex.gxrzd.rlszy<galnovex.njvcl>(callback => socket.BeginConnect(ipEndpoint, callback, socket), EndSocketConnectFunc).ConfigureAwait(false);

			// serverName is set only after the connect succeeds, so a failed connect leaves the
			// previous value.
			this.serverName = hostname;
			galnovex.oasry.jvivi(this.jrfaa, LogLevel.Debug, "Info", "Connection established (socket #{0:X}).", socket.GetHashCode());
		}

		/// <summary>
		/// Begins an asynchronous request for a connection to the specified host and port.
		/// </summary>
		/// <param name="serverName">The host name of the remote server.</param>
		/// <param name="port">The port of the remote server.</param>
		/// <returns>A <see cref="Task"/> representing the result of the asynchronous operation.</returns>
		public async Task ConnectAsync(string serverName, int port)
		{
			this.wdmyd();
			galnovex.xevry.jvimo(serverName, "serverName");
			galnovex.xevry.fkuhn(port, "port");
			DnsEndPoint endpoint = new DnsEndPoint(serverName, port);
			await this.ConnectAsync(endpoint).ConfigureAwait(false);
		}

		/// <summary>
		/// Begins an asynchronous request for a remote host connection.
		/// </summary>
		public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state)
		{
			return this.ozeao(remoteEP, callback, state);
		}

		/// <summary>
		/// Begins an asynchronous request for a connection to the specified host and port.
		/// </summary>
		public IAsyncResult BeginConnect(string serverName, int port, AsyncCallback callback, object state)
		{
			return this.gpibk(serverName, port, callback, state);
		}

		/// <summary>
		/// Ends a pending asynchronous connection request.
		/// </summary>
		public void EndConnect(IAsyncResult asyncResult)
		{
			this.vvjjv(asyncResult);
		}

		/// <summary>
		/// Establishes a connection to a remote host.
		/// </summary>
		public void Connect(EndPoint remoteEP)
		{
			this.rtjrn(remoteEP);
		}

		/// <summary>
		/// Sync twin of ConnectAsync; the steps and checks match, but DNS resolution blocks the
		/// calling thread.
		/// </summary>
		internal override void rtjrn(EndPoint remoteEP)
		{
			this.wdmyd();

			if (remoteEP == null)
				throw new ArgumentNullException("remoteEP");

			if (this.innerSocket.Connected)
				throw new InvalidOperationException(SocketAlreadyConnectedMsg);

			IPEndPoint ipEndpoint = remoteEP as IPEndPoint;

			string hostname;
			int endPort;

			if (ipEndpoint != null)
			{
				hostname = ipEndpoint.Address.ToString();
				endPort = ipEndpoint.Port;
				this.CheckLicense();
			}
			else
			{
				DnsEndPoint dnsEndpoint = remoteEP as DnsEndPoint;
				if (dnsEndpoint == null)
					throw new InvalidOperationException(OnlyIpDnsEndpointsSupportedMsg);

				hostname = dnsEndpoint.Host;
				endPort = dnsEndpoint.Port;

				ipEndpoint = galnovex.vogzk.ibfpm(hostname, endPort);
				this.CheckLicense();
				if (ipEndpoint == null)
				{
					galnovex.oasry.jvivi(this.jrfaa, LogLevel.Info, "Info", "Resolving '{0}'.", hostname);
					ipEndpoint = galnovex.vogzk.uzmld(galnovex.vogzk.yghdp(hostname), endPort);
				}
			}

			galnovex.oasry.vpsme(this.jrfaa, LogLevel.Info, "Info", "Connecting to {0}:{1} using {2}.",
				new object[] { ipEndpoint.Address, endPort, SocketTypeName });

			ilcdr genericSocket = this.innerSocket as ilcdr;
			if (genericSocket == null)
				throw new InvalidOperationException(ConnectNotSupported);

			System.Net.Sockets.Socket socket = genericSocket.ierwz;
			if (socket == null)
				genericSocket.kegzp(ipEndpoint.AddressFamily);
			socket = genericSocket.ierwz;
			if (socket == null)
				throw new InvalidOperationException(ConnectNotSupported);

			socket.Connect(ipEndpoint);

			this.serverName = hostname;
			galnovex.oasry.jvivi(this.jrfaa, LogLevel.Debug, "Info", "Connection established (socket #{0:X}).", socket.GetHashCode());
		}

		/// <summary>
		/// Establishes a connection to the specified host and port.
		/// </summary>
		public void Connect(string serverName, int port)
		{
			this.lwgbj(serverName, port);
		}

		internal override void lwgbj(string serverName, int port)
		{
			this.wdmyd();
			galnovex.xevry.jvimo(serverName, "serverName");
			galnovex.xevry.fkuhn(port, "port");
			DnsEndPoint endpoint = new DnsEndPoint(serverName, port);
			this.Connect(endpoint);
		}

		internal override IAsyncResult gpibk(string serverName, int port, AsyncCallback callback, object state)
		{
			// The older Begin pattern runs on top of the task-based connect; EndConnect waits on
			// that same task.
			Task task = this.ConnectAsync(serverName, port);
			return galnovex.lyvlc.qpfqf(callback, state, task);
		}

		internal override IAsyncResult ozeao(EndPoint remoteEP, AsyncCallback callback, object state)
		{
			Task task = this.ConnectAsync(remoteEP);
			return galnovex.lyvlc.qpfqf(callback, state, task);
		}

		internal override void vvjjv(IAsyncResult asyncResult)
		{
			galnovex.lyvlc.bxoej(asyncResult);
		}

		internal override bool pauig(TlsParameters parameters)
		{
			// Reports whether TLS 1.3 is among the enabled versions in the given parameters.
			return (parameters.Version & TlsVersion.TLS13) != 0;
		}

		private static galnovex.njvcl EndSocketConnect(IAsyncResult op)
		{
			((System.Net.Sockets.Socket)op.AsyncState).EndConnect(op);
			return galnovex.njvcl.hxcng;
		}

		/// <summary>
		/// Occurs when a <see cref="Rebex.Net.TlsSocket"/> performing secure negotiation needs a <see cref="Rebex.Net.SslCertificateValidationEventArgs.CertificateChain"/> 
		/// of a remote peer to be validated.
		/// </summary>
		public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;

		bool galnovex.rhcdq.pnaqo
		{
			// Reports whether anyone subscribed, so validation work can be skipped when no handler
			// exists.
			get { return this.ValidatingCertificate != null; }
		}

		void galnovex.rhcdq.wuipt(SslCertificateValidationEventArgs e)
		{
			// The delegate is copied first so an unsubscribe on another thread cannot turn it null
			// between the check and the call.
			EventHandler<SslCertificateValidationEventArgs> handler = this.ValidatingCertificate;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Gets an object that specifies the type of security requested by the client, and other settings associated with the TLS.
		/// </summary>
		/// <value>A <see cref="SslSettings"/> instance.</value>
		SslSettings galnovex.rhcdq.drgsf
		{
			get { return this.xSettings; }
		}

		#endregion

		#region nested classes

		private class SslClientSocketSettings : SslSettings
		{
			internal override ChannelBindingSpecification GetChannelBindingSpecification()
			{
				return null;
			}
		}

		#endregion
	}
}
