/*
 * Raises the server socket's client-hello event during a TLS handshake. A previous interceptor, if
 * given, handles the same hello data first. Then, when the callback's tcgnv is set, event args are
 * built from the socket and that data, and the handler runs. The certificates and application
 * protocol it leaves are written back into the data.
 */
namespace galnovex
{
	using System.Linq;

    using Rebex;
    using Rebex.Net;
    using Rebex.Security.Certificates;

	/// <summary>
	/// Interceptor which raises ClientHelloReceived event from TlsServerSocket.
	/// </summary>
	internal class nchbm : fzgyy
	{
		private readonly Rebex.Net.TlsServerSocket socket;
		private readonly gwutq callback;
		private readonly fzgyy previous;

		public nchbm(Rebex.Net.TlsServerSocket socket, gwutq callback, fzgyy previous)
		{
			if (socket == null)
				throw new System.ArgumentNullException("socket");
			if (callback == null)
				throw new System.ArgumentNullException("owner");

			this.socket = socket;
			this.callback = callback;
			// previous may be null, in which case no chaining takes place; only socket and
			// callback are checked.
			this.previous = previous;
		}


		void fzgyy.yqzwt(galnovex.nelnu info)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");

			// make ClientHelloReceivedInterceptor work well with chaining interceptors together
			if (this.previous != null)
			{
				this.previous.yqzwt(info);
				info.njkbj(info.hgcdn);
			}

			if (this.callback.tcgnv)
			{
				try
				{
					this.callback.alrhr.okazy(Rebex.LogLevel.Debug, "TLS", "Raising ClientHelloReceived event.");
					var args = new TlsClientHelloReceivedEventArgs(this.socket, info);
					this.callback.dyjwq(args);

					// The args start from the hello data's certificates and protocol, so values
					// the handler leaves unchanged pass through as they were.
					info.hgcdn = (twqcv<CertificateChain>)args.Certificates;
					info.sedhr = args.ApplicationProtocol;

					this.callback.alrhr.okazy(Rebex.LogLevel.Debug, "TLS", "Handler of the ClientHelloReceived event finished.");
				}
				catch (System.Exception e)
				{
					this.callback.alrhr.okazy(Rebex.LogLevel.Error, "TLS", vsbil.yaxws("ClientHelloReceived event handler throws exception: {0}", e));
					// Handler failures are logged, then rethrown with the original exception and
					// stack trace.
					throw;
				}
			}
		}
	}
}
