/*
 * Collects the error texts for TLS/SSL socket, handshake, certificate, renegotiation and timeout
 * failures as string constants on a single class. Some texts contain composite-format slots such
 * as {0}, which a caller must fill through string formatting before the text is shown; the others
 * are complete sentences. Because the members are const, their values are copied into referencing
 * code when that code is compiled, so it must be rebuilt to pick up an edited text.
 */
namespace galnovex
{
    /// <summary>
    /// Declared as a non-static class holding only constants. Together with the private constructor
    /// at the end, this keeps it from being instantiated outside itself.
    /// </summary>
    internal class TlsMessages
    {
        public const string CannotChangeParametersInUse = "Cannot change parameters that are being used for a socket at the moment.";
        /// <summary>
        /// {0} takes the suffix of an End method name; formatting with "Receive" gives "EndReceive
        /// was already called for this operation.".
        /// </summary>
        public const string EndAlreadyCalled = "End{0} was already called for this operation.";
        public const string OnlyStreamSockets = "Only stream sockets are supported.";
        public const string NonBlockingNotSupported = "Non-blocking sockets are not supported.";
        public const string OnlyTcpSockets = "Only TCP sockets are supported.";
        public const string CannotListenOnSecuredSocket = "Unable to listen on a secured socket.";
        public const string SocketAlreadySecured = "Socket is already secured.";
        public const string SocketNotSecured = "Socket has not been secured yet.";
        public const string SessionAlreadyCached = "This session was already added into session cache.";
        public const string SecureCommunicationError = "An exception in secure communication has occurred.";
        public const string ProtocolVersionNotAllowed = "TLS/SSL protocol version not specified or not allowed.";
        public const string ServerVersionNotEnabled = "Server is trying to use a version of TLS/SSL protocol that is not enabled at the client.";
        public const string ServerVersionNotSupported = "Server is trying to use a version of TLS/SSL protocol that is not supported by the client.";
        public const string ServerCurveNotSupported = "Server is trying to use a curve that is not supported by the client.";
        /// <summary>
        /// {0} takes a protocol name; for example, "SSL 3.0" gives "Server is trying to use SSL 3.0
        /// protocol that is not enabled at the client.". ClientProtocolNotEnabled below uses the
        /// same single slot.
        /// </summary>
        public const string ServerProtocolNotEnabled = "Server is trying to use {0} protocol that is not enabled at the client.";
        public const string ServerVersionHigherThanRequested = "Server is trying to use a higher version of the TLS/SSL protocol that requested by the client.";
        public const string ClientVersionNotEnabled = "Client is trying to use a version of TLS/SSL protocol that is not enabled at the server.";
        public const string ClientProtocolNotEnabled = "Client is trying to use {0} protocol that is not enabled at the server.";
        public const string UnsupportedProtocolVersion = "Unsupported TLS/SSL protocol version.";
        public const string UnsupportedCipherSuite = "Unsupported cipher suite.";
        public const string UnexpectedCipherSuite = "Unexpected cipher suite.";
        public const string UnsupportedMacAlgorithm = "Unsupported MAC algorithm.";
        public const string UnsupportedAlgorithm = "Unsupported algorithm.";
        public const string UnexpectedAlgorithm = "Unexpected algorithm.";
        public const string UnsupportedEntity = "Unsupported entity.";
        public const string UnsupportedKey = "Unsupported key.";
        public const string UnexpectedInput = "Unexpected input.";
        public const string RenegotiationRejected = "Renegotiation rejected by the remote connection end.";
        public const string SecureRenegotiationFailure = "Secure renegotiation failure.";
        public const string NegotiationFailure = "Negotiation failure.";
        public const string OnlyPkcs1ForClientAuthentication = "Only PKCS #1 padding scheme is supported for client certificate authentication in TLS 1.2.";
        public const string MissingChangeCipherSpec = "Received Finished, but the preceding ChangeCipherSpec was missing.";
        public const string UnknownHandshakeMessage = "Received unknown handshake message.";
        /// <summary>
        /// {0} names the message kind; "ServerHello" gives "Invalid ServerHello message.".
        /// </summary>
        public const string InvalidMessage = "Invalid {0} message.";
        public const string InvalidSessionId = "Message with invalid SessionID.";
        public const string InvalidFinishedVerifyData = "Invalid Finished verify data.";
        public const string NoSupportedCipher = "Client provided no supported cipher.";
        public const string AllCipherSuitesDisabled = "All usable cipher suites have been disabled.";
        public const string AllCurvesDisabled = "All usable elliptic curves have been disabled.";
        /// <summary>
        /// Has no slots and no braces, so it passes through string formatting unchanged even though
        /// it is a long multi-sentence text.
        /// </summary>
        public const string Tls13RequiresEllipticCurves = "TLS 1.3 requires elliptic curve cryptography, which needs a plugin on this platform. See https://www.rebex.net/kb/elliptic-curve-plugins/ for more information.";
        public const string AllSignatureAlgorithmsDisabled = "All usable signature algorithms have been disabled.";
        public const string ClientOnlySupportsSsl2 = "Client only supports the deprecated SSL 2.0 protocol";
        /// <summary>
        /// {0} names what arrived unexpectedly; "alert" gives "Received unexpected alert.".
        /// </summary>
        public const string ReceivedUnexpected = "Received unexpected {0}.";
        public const string UnencryptedApplicationData = "Received unencrypted application data.";
        public const string ReceivedSsl2Message = "Received unsupported and deprecated SSL 2.0 message.";
        public const string ClosedByRemote = "Connection was closed by the remote connection end.";
        public const string SocketClosed = "Socket was closed.";
        /// <summary>
        /// {0} is an End method suffix, filled the same way as in EndAlreadyCalled.
        /// </summary>
        public const string InvalidEndArgument = "Invalid argument for End{0} method.";
        public const string CertificateVerifierError = "An exception occurred in certificate verifier.";
        public const string CertificateRequestHandlerError = "An exception occurred in certificate request handler.";
        /// <summary>
        /// Each CertificateRejected text starts with {0}, the side whose certificate was rejected.
        /// With "Server", this one starts "Server certificate was rejected by the verifier because
        /// it is bad". Since {0} opens the sentence, a capitalized word reads correctly.
        /// </summary>
        public const string CertificateRejectedBad = "{0} certificate was rejected by the verifier because it is bad (certificate is corrupt, contains signatures that do not verify correctly, etc.).";
        public const string CertificateRejectedKeyUsage = "{0} certificate was rejected by the verifier because of invalid key usage.";
        public const string CertificateRejectedUnsupported = "{0} certificate was rejected by the verifier because it is unsupported.";
        public const string CertificateRejectedRevoked = "{0} certificate was rejected by the verifier because it is revoked.";
        public const string CertificateRejectedExpired = "{0} certificate was rejected by the verifier because it has expired.";
        public const string CertificateRejectedUnknownAuthority = "{0} certificate was rejected by the verifier because of an unknown certificate authority.";
        /// <summary>
        /// The only text with three slots: {0} is the certificate side, {1} the certificate's
        /// common name and {2} the expected hostname. Formatting it with fewer than three arguments
        /// throws FormatException, because string formatting requires every referenced index to
        /// exist.
        /// </summary>
        public const string CertificateRejectedCommonName = "{0} certificate was rejected by the verifier because the certificate's common name '{1}' does not match the hostname '{2}'.";
        public const string CertificateRejectedOther = "{0} certificate was rejected by the verifier because of other problem.";
        /// <summary>
        /// Here {0} sits mid-sentence, so a lowercase word such as "server" fits. This differs from
        /// the sentence-initial {0} of the rejection texts and of the next constant.
        /// </summary>
        public const string RevocationCheckFailed = "Unable to perform revocation check of the {0} certificate.";
        public const string CertificateSignatureNotSupported = "{0} certificate signature algorithm is not supported on this platform.";
        public const string HostNameUnknown = "Certificate's common name could not be verified because the target host name is unknown.";
        /// <summary>
        /// {0} names the received item, so "ServerHello" gives "Received ServerHello from a
        /// client.". ReceivedFromServer is the same text for the other side.
        /// </summary>
        public const string ReceivedFromClient = "Received {0} from a client.";
        public const string ReceivedFromServer = "Received {0} from a server.";
        public const string ServerCertificateMissing = "Received ServerHelloDone, but the certificate was not received from the server.";
        public const string UnexpectedAnonymousCertificate = "Received unexpected server certificate while negotiating anonymous cipher.";
        public const string UnsuitableServerCertificate = "Received unsuitable server certificate.";
        public const string HandshakeAlreadyPending = "Received ServerHelloDone, but another handshake is already pending.";
        public const string ServerKeyExchangeSignatureInvalid = "Unable to verify ServerKeyExchange signature.";
        public const string ServerKeyExchangeMissing = "ServerKeyExchange message was not sent by the server.";
        public const string InvalidExportableKeyLength = "Invalid key length for exportable cipher.";
        /// <summary>
        /// Has no slots; it states that a silent unprotect step cannot run while sending or
        /// receiving is in progress.
        /// </summary>
        public const string SilentUnprotectNotPossible = "Silent unprotect is not possible at the moment, because sending or receiving is in progress.";
        public const string OperationTimedOut = "The operation was not completed within the specified time limit.";
        public const string TimeoutOutOfRange = "Timeout is out of range of valid values.";
        public const string EmptyChain = "The chain is empty.";
        public const string ChainWithoutPrivateKey = "The first certificate in the chain does not have an associated private key.";
        public const string NotSupportedOnSocketType = "The operation is not supported on the underlying socket type.";
        public const string WeakDiffieHellmanPrime = "Ephemeral Diffie-Hellman prime received from the server is considered weak.";
        public const string UnsupportedCurve = "Unsupported curve.";
        public const string ServerCertificateWithoutPrivateKey = "Specified server certificate has no associated private key.";
        public const string ServerCertificateNotSpecified = "Server certificate was not specified.";
        public const string InvalidExtensionData = "Invalid extension data.";
        public const string InvalidServerNameExtension = "ClientHello.ServerName extension is invalid.";
        public const string InvalidClientAlpnExtension = "ClientHello.ApplicationLayerProtocolNegotiation extension is invalid.";
        public const string InvalidServerAlpnExtension = "ServerHello.ApplicationLayerProtocolNegotiation extension is invalid.";
        /// <summary>
        /// ReceiveInProgress and SendInProgress have no slots; each refers to a second operation of
        /// the same kind started while one is already running.
        /// </summary>
        public const string ReceiveInProgress = "Another Receive operation is in progress.";
        public const string SendInProgress = "Another Send operation is in progress.";
        /// <summary>
        /// RequiresTls13 concerns the protocol version alone, while RequiresTls13Server also
        /// requires the socket to be on the server side.
        /// </summary>
        public const string RequiresTls13 = "This operation requires TLS 1.3 or higher.";
        public const string RequiresTls13Server = "This operation requires server-side TLS 1.3 socket.";

        /// <summary>
        /// The private constructor stops instance creation; the texts are reached through the class
        /// name, as in TlsMessages.SocketClosed.
        /// </summary>
        private TlsMessages()
        {
        }
    }
}
