/*
 * Wraps an accepted socket as the server end of a TLS connection. The constructor sets server-side
 * parameters with TLS 1.0 through 1.3 and default named groups. The connect, listen and accept
 * overrides throw NotSupportedException. When negotiation starts, zqepg resolves and logs peer
 * information once, checks a clone of the parameters, wraps its certificate verifier and yktrf
 * with objects bound to this socket, and passes the clone to the base class. The galnovex
 * interface members let that code read the settings, log through jrfaa and raise
 * ValidatingCertificate and ClientHelloReceived.
 */
namespace Rebex.Net
{
	#region using directives

	using System;
	using System.Linq;
	using System.Net;
	using System.Threading;
	using Rebex;
	using Rebex.Security.Cryptography;
	using Rebex.Security.Certificates;

	#endregion

	#region TlsServerSettings Class
	/// <summary>
	/// Plain holder for a server certificate chain, an optional certificate policy and a list of
	/// authority names; it has no logic of its own.
	/// </summary>
	internal class TlsServerSettings
	{
		Rebex.Security.Certificates.CertificateChain serverCertificate;
		/// <summary>
		/// Nullable, so "no policy set" is kept apart from any actual TlsCertificatePolicy value.
		/// </summary>
		System.Nullable<TlsCertificatePolicy> certificatePolicy;
		Rebex.Security.Certificates.DistinguishedName[] certificateAuthorities;

		internal System.Nullable<TlsCertificatePolicy> rehme
		{
			get { return certificatePolicy; }
			set { certificatePolicy = value; }
		}

		public Rebex.Security.Certificates.CertificateChain ServerCertificate
		{
			get { return serverCertificate; }
			set { serverCertificate = value; }
		}

		internal Rebex.Security.Certificates.DistinguishedName[] yigko
		{
			get { return certificateAuthorities; }
			set { certificateAuthorities = value; }
		}
	}
	#endregion

	/// <summary>
	/// Implements the server-side of client/server mode of a secure TLS socket.
	/// </summary>
	public class TlsServerSocket : TlsSocket, galnovex.rhcdq, galnovex.gwutq
	{
		#region Constants

		/// <summary>
		/// Messages for the overrides below that reject client-side and listening operations.
		/// </summary>
		private const string ConnectNotSupported = "Connect methods are not supported. Please use TlsClientSocket instead.";
		private const string AcceptNotSupported = "Accept methods are not supported. Please use System.Net.Sockets.Socket for accepting connections.";
		private const string ListenNotSupported = "Listen methods are not supported. Please use System.Net.Sockets.Socket for listening.";

		#endregion

		// default parameters for the entire class
		static TlsParameters.raviv defaultGroups = new TlsParameters.raviv(galnovex.twqcv<TlsNamedGroup>.nmkwy, galnovex.twqcv<SignedTlsNamedGroup>.nmkwy, false, -1);

		/// <summary>
		/// Read by gumjj and replaced by ajjnp; negotiation always works on a clone of it.
		/// </summary>
		TlsParameters parameters;
		readonly SslSettings settings;
		/// <summary>
		/// Empty until ResolvePeerInfo succeeds, and never resolved again after that.
		/// </summary>
		galnovex.rhmoy<galnovex.fdgjq> peerInfo;

		#region Inicialization

		/// <summary>
		/// Wraps the specified <see cref="System.Net.Sockets.Socket"/> by a new instance of <b>TlsServerSocket</b>.
		/// </summary>
		/// <param name="socket">Socket to be wrapped.</param>
		public TlsServerSocket(System.Net.Sockets.Socket socket)
			: this(new galnovex.ilcdr(socket))
		{ }

		// internal ctor used by Tls
		internal TlsServerSocket(ISocket socket)
			: base(socket, true, galnovex.mbbkt.ljiuj)
		{
			// parameters must exist before ApplyDefaultGroups runs, because that method writes the
			// groups into it through nvsml.
			parameters = new TlsParameters { Entity = TlsConnectionEnd.Server, AllowedCurves = TlsEllipticCurve.All, Version = TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12 | TlsVersion.TLS13 };
			ApplyDefaultGroups(defaultGroups);
			settings = new ServerSslSettings();
		}

		#endregion

	#region Forbidden Operations

		internal override void lwgbj(string host, int port)
		{
			throw new NotSupportedException(ConnectNotSupported);
		}
		internal override void rtjrn(EndPoint remoteEP)
		{
			throw new NotSupportedException(ConnectNotSupported);
		}
		internal override IAsyncResult gpibk(string host, int port, AsyncCallback callback, object state)
		{
			throw new NotSupportedException(ConnectNotSupported);
		}
		internal override IAsyncResult ozeao(EndPoint remoteEP, AsyncCallback callback, object state)
		{
			throw new NotSupportedException(ConnectNotSupported);
		}
		internal override void vvjjv(IAsyncResult asyncResult)
		{
			throw new NotSupportedException(ConnectNotSupported);
		}

		internal override void hkrdq()
		{
			throw new NotSupportedException(ListenNotSupported);
		}

		internal override void qvhyb()
		{
			throw new NotSupportedException(AcceptNotSupported);
		}

		#endregion

		/// <summary>
		/// Null is rejected here, so zqepg can later call Clone on the field without a null check.
		/// </summary>
		internal override void ajjnp(TlsParameters value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			parameters = value;
		}

		internal override TlsParameters gumjj()
		{
			return parameters;
		}

		#region TLS negotiation (private)

		/// <summary>
		/// A renegotiation request is only logged; it returns before any parameters are checked or
		/// applied.
		/// </summary>
		internal override void zqepg(bool renegotiate)
		{
			if (renegotiate)
			{
				jrfaa.okazy(LogLevel.Info, "TLS", "Starting TLS renegotiation.");
				return;
			}

			ResolvePeerInfo();
			var tlsParameters = parameters.Clone();
			if (tlsParameters.Entity != TlsConnectionEnd.Server)
			{
				throw new TlsException("TlsServerSocket only supports server-side TLS.");
			}
			// SSL 3.0 is allowed only if AllowDeprecatedVersions is set. For example, Version =
			// TLS12 | SSL30 with the default flag throws here.
			if ((tlsParameters.Version & TlsVersion.SSL30) != 0 && !tlsParameters.AllowDeprecatedVersions)
			{
				throw new TlsException("SSL 3.0 has been deprecated by RFC 7568 and is prohibited by default. Use AllowDeprecatedVersions setting to override this.");
			}
			// The wrappers receive this socket, so the validation and client hello events below
			// can be raised during the handshake.
			tlsParameters.CertificateVerifier = new galnovex.wpvce(this, tlsParameters.CertificateVerifier);
			tlsParameters.yktrf = new galnovex.nchbm(this, this, tlsParameters.yktrf);
			jrfaa.okazy(LogLevel.Info, "TLS", "Starting TLS negotiation.");

			// Calls the base implementation directly, so the parameters field keeps the caller's
			// object and not the wrapped clone.
			base.ajjnp(tlsParameters);
		}

		internal override galnovex.pljrc xcrmi()
		{
			return galnovex.zgrvc.qojom();
		}

		void ResolvePeerInfo()
		{
			// The endpoint is read before the cached check, so it is fetched on every call.
			var endpoint = xcrmi();
			galnovex.fdgjq info;
			if (peerInfo.HasValue)
			{
				return;
			}

			try
			{
				peerInfo = info = galnovex.owsgh.buubg(endpoint);
			}
			catch (galnovex.ndyyn ex)
			{
				jrfaa.okazy(LogLevel.Error, "Info", ex.Message);
				throw new TlsException(ex.Message);
			}
			LogWriterBase.mkwel(LogWriter, endpoint, info, GetType(), zfoiu);
		}

		internal override bool pauig(TlsParameters parameters)
		{
			// Returns true whenever the TLS 1.3 bit is set, even if other versions are enabled as
			// well.
			return (parameters.Version & TlsVersion.TLS13) != 0;
		}

		#endregion

		#region Server certificate validation

		/// <summary>
		/// Occurs when needed to validate the certificate. (Adds custom validation logic.)
		/// </summary>
		public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;

		bool galnovex.rhcdq.pnaqo => ValidatingCertificate != null;

		void galnovex.rhcdq.wuipt(SslCertificateValidationEventArgs e)
		{
			// The delegate is copied first so that an unsubscribe between the null check and the
			// call cannot cause a null invocation.
			var d = ValidatingCertificate;
			if (d != null)
				d(this, e);
		}
		#endregion

		SslSettings galnovex.rhcdq.drgsf => settings;

		#region Client hello notifications

		/// <summary>
		/// Indicates that the <see cref="TlsClientHelloMessage"/> was received from the client. The message can then
		/// be inspected and connection parameters can be changed accordingly.
		/// </summary>
		public event EventHandler<TlsClientHelloReceivedEventArgs> ClientHelloReceived;

		bool galnovex.gwutq.tcgnv => ClientHelloReceived != null;
		void galnovex.gwutq.dyjwq(TlsClientHelloReceivedEventArgs e)
		{
			var d = ClientHelloReceived;
			if (d != null)
				d(this, e);
		}

		#endregion

		galnovex.npfdn galnovex.gwutq.alrhr => jrfaa;

		void ApplyDefaultGroups(TlsParameters.raviv defaults)
		{
			var current = defaults;

			var limit = current.kwlmh;
			// When yvtvi reports a change through limit, the group and curve lists are rebuilt for
			// that limit.
			if (CryptoHelper.yvtvi(ref limit))
			{
				var groups = TlsNamedGroup.yqksi().ToArray();
				var curves = groups.Select(x => x.ujebj()).ToArray();
				var updated = new TlsParameters.raviv(groups, curves, false, limit);
				// The shared default is replaced only if no other thread has changed it since it
				// was read. This instance uses its own rebuilt value either way.
				Interlocked.CompareExchange(ref defaultGroups, updated, current);
				current = updated;
			}

			parameters.nvsml(current);
		}

		private class ServerSslSettings : SslSettings
		{
			/// <summary>
			/// Returning null means this server socket gives no channel binding specification.
			/// </summary>
			internal override galnovex.ChannelBindingSpecification GetChannelBindingSpecification()
			{
				return null;
			}
		}
	}
}
