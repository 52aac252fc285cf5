namespace Rebex.Net
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Rebex;
	using Rebex.Security.Certificates;

	/// <summary>
	/// Provides data for <see cref="TlsServerSocket.ClientHelloReceived"/> event.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <b>ClientHelloReceivedEventArgs</b> contains information from TLS Client Hello message.
	/// These information can be used to determine optimal server responses
	/// using methods <see cref="TlsClientHelloReceivedEventArgs.SetServerCertificates"/> and <see cref="TlsClientHelloReceivedEventArgs.ApplicationProtocol"/>.
	/// </para>
	/// </remarks>
	public class TlsClientHelloReceivedEventArgs : System.EventArgs
	{
		private readonly galnovex.nelnu info;
		private CertificateChain[] serverCertificates;
		private string applicationProtocol;

		/// <summary>
		/// Gets current server certificate chains.
		/// </summary>
		/// <value>
		/// Server certificates.
		/// </value>
		internal CertificateChain[] Certificates
		{
			get { return serverCertificates; }
		}


		/// <summary>
		/// Gets the socket which produced the event.
		/// </summary>
		/// <value>The originating <see cref="TlsServerSocket"/>.</value>
		public TlsServerSocket Socket
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the extracted server name.
		/// </summary>
		/// <value>The server name.</value>
		public string ServerName
		{
			get { return this.info.xmejs; }
		}

		/// <summary>
		/// Returns enumerable collection of server certificates that will be used in
		/// the TLS handshake or returns the default empty collection
		/// if there were no certificates set using <see cref="SetServerCertificates"/>.
		/// </summary>
		public IEnumerable<CertificateChain> GetServerCertificates()
		{
			// A copy is returned so callers cannot change the stored chains; an empty set yields
			// the shared default collection instead of an empty copy.
			return this.Certificates.Length > 0 ?
				(CertificateChain[])this.Certificates.Clone() :
				TlsParameters.flavu;
		}


		/// <summary>
		/// Sets server certificates which will be used in the TLS handshake.
		/// </summary>
		/// <param name="serverCertificates">Server certificates.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serverCertificates"/> is <see langword="null"/> </exception>
		/// <exception cref="ArgumentException"><para> Invalid certificate chain provided ('serverCertificates') </para></exception>
		public void SetServerCertificates(params CertificateChain[] serverCertificates)
		{
			// Null is rejected, but an empty array is accepted and later reported through
			// GetServerCertificates as the default empty collection.
			if (serverCertificates == null)
				throw new ArgumentNullException("serverCertificates");

			// validate certificate chains
			if (this.info.qgvee)
				TlsParameters.cczvm((galnovex.twqcv<CertificateChain>)serverCertificates, (e) => new ArgumentException(e, "serverCertificates"));

			// Under the same flag the array is cloned, so later changes to the caller's array do
			// not reach the handshake; otherwise the caller's array is kept as given.
			if (this.info.qgvee)
				this.serverCertificates = (CertificateChain[])serverCertificates.Clone();
			else
				this.serverCertificates = serverCertificates;
		}

		/// <summary>
		/// Gets or sets selected application protocol.
		/// </summary>
		/// <exception cref="ArgumentException">Protocol other than one of the values returned from <see cref="TlsClientHelloReceivedEventArgs.GetApplicationProtocols"/> was requested.</exception>
		/// <remarks>
		/// <para>
		/// <b>ApplicationProtocol</b> corresponds to <b>selected_protocol</b> field of TLS ALPN extension.
		/// </para>
		/// </remarks>
		public string ApplicationProtocol
		{
			get { return this.applicationProtocol; }
			set
			{
				// Null clears the selection and is always allowed; any other value must match an
				// advertised protocol exactly, using an ordinal, case-sensitive comparison.
				if (value != null && !this.info.dwkwj.Any(p => string.Equals(p, value, StringComparison.Ordinal)))
					throw galnovex.dbrab.jsxtt("value", value, "Given application protocol was not advertised by the client.");
				this.applicationProtocol = value;
			}
		}

		/// <summary>
		/// Returns enumerable collection of application protocols which were received in TLS handshake
		/// or returns the default empty collection if the client advertised none.
		/// </summary>
		/// <remarks>
		/// This method returns a collection of application protocols suggested the client using
		/// TLS ALPN extension.
		/// </remarks>
		public IEnumerable<string> GetApplicationProtocols()
		{
			// The advertised list is copied into a new array, so callers cannot change what the
			// server compares against.
			return (!this.info.dwkwj.uowbn) ?
                this.info.dwkwj.ToArray() :
				TlsParameters.cfuco;
		}

		internal TlsClientHelloReceivedEventArgs(TlsServerSocket socket, galnovex.nelnu info)
		{
			if (socket == null)
				throw new ArgumentNullException("socket");
			if (info == null)
				throw new ArgumentNullException("info");

			this.Socket = socket;
			this.info = info;
			// Starts from certificates already chosen upstream, if any, so a handler that sets
			// nothing keeps them.
			this.serverCertificates = info.wpmhi.ladlc() ?? TlsParameters.flavu;
			// Starts from a protocol already chosen upstream, so a handler that leaves it alone
			// keeps that choice.
			this.applicationProtocol = info.sedhr;
		}
	}
}
