/*
 * Wraps an optional inner ClientHello handler for a TLS server socket. The inner handler runs
 * first; then, if owner.nhdze is set, a TlsClientHelloReceivedEventArgs is raised through the
 * owner and its results are copied back into the hello info. Debug entries are logged before and
 * after the event. Any exception from the event is logged at Error level and rethrown.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex;
    using Rebex.Net;
    using Rebex.Security.Cryptography.Pkcs;

    #endregion

    /// <summary>
    /// Handles a received ClientHello by calling the inner handler and raising the ClientHelloReceived event.
    /// </summary>
    internal class ClientHelloHandler : mcpmp
    {
        /// <summary>
        /// socket and owner must be non-null, but innerHandler may be null, in which case only the
        /// event path runs.
        /// </summary>
        public ClientHelloHandler(Rebex.Net.TlsServerSocket socket, xlffv owner, mcpmp innerHandler)
        {
            if (socket == null) throw new System.ArgumentNullException(nameof(socket));
            if (owner == null) throw new System.ArgumentNullException(nameof(owner));

            this.socket = socket;
            this.owner = owner;
            this.innerHandler = innerHandler;
        }

        private readonly Rebex.Net.TlsServerSocket socket;
        private readonly xlffv owner;

        private readonly mcpmp innerHandler;

        /// <summary>
        /// Explicit interface implementation, so it can be called only through an mcpmp reference;
        /// a null info throws before any handler runs.
        /// </summary>
        void mcpmp.ibwne(jmsin info)
        {
            if (info == null)
                throw new System.ArgumentNullException(nameof(info));

            // call inner-most handler first
            if (innerHandler != null)
            {
                innerHandler.ibwne(info);

                // inner handler may have changed the certificate chain, we want to
                // remember that
                info.edcxy(info.bfkye);
            }

            // raise the event when requested
            if (owner.nhdze)
            {
                try
                {
                    // raise the event
                    owner.iguso.grnxx(LogLevel.Debug, "TLS", "Raising ClientHelloReceived event.");
                    Rebex.Net.TlsClientHelloReceivedEventArgs args = new Rebex.Net.TlsClientHelloReceivedEventArgs(socket, info);
                    owner.ndtau(args);
                    // Whatever the event arguments hold once the handler returns is written back
                    // into info, replacing the chain and protocol the inner handler left there.
                    info.bfkye = (miygm<Rebex.Security.Certificates.CertificateChain>)args.qipke;
                    info.qqhbe = args.ApplicationProtocol;
                    owner.iguso.grnxx(LogLevel.Debug, "TLS", "Handler of the ClientHelloReceived event finished.");
                }
                catch (System.Exception exception)
                {
                    owner.iguso.grnxx(LogLevel.Error, "TLS", vqljj.nrutb("ClientHelloReceived event handler throws exception: {0}", exception));
                    // A bare throw keeps the original stack trace, so the caller sees the
                    // handler's own exception.
                    throw;
                }
            }
        }
    }
}
