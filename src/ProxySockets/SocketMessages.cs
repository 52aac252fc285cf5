/*
 * Holds fixed English message texts for socket, name resolution, timeout and proxy connection
 * errors as compile-time string constants. Nothing here runs or keeps state, so callers simply
 * read a field. The two texts with placeholders must go through string.Format with enough
 * arguments to fill them.
 */
namespace ProxySockets
{
    /// <summary>
    /// Has no access modifier, so it is internal and visible only inside its own assembly; it is
    /// not static, yet it has no instance members to use.
    /// </summary>
    class SocketMessages
    {
        public const string ControlSocketNotConnected = "Control socket is not connected.";
        public const string SocketNotConnected = "Socket is not connected.";
        public const string AlreadyConnectedOrListening = "The socket is already connected or listening.";
        public const string NotListening = "The socket is not listening.";
        public const string NoLongerAccepting = "The socket is no longer accepting connections.";
        public const string UnsupportedProtocol = "Unsupported protocol.";
        public const string UnsupportedEndpoint = "Unsupported endpoint.";
        public const string InvalidState = "Operation is not allowed in the current state.";
        public const string UnableToResolveHostname = "Unable to resolve hostname.";
        public const string ResolveTimedOut = "Timed out while resolving hostname.";
        public const string ControlSocketMismatch = "A socket of a same socket type and settings must be used as a control socket.";
        public const string OnlyStreamSockets = "Only stream sockets are supported.";
        public const string NonBlockingNotSupported = "Non-blocking sockets are not supported.";
        public const string OnlyTcpSockets = "Only TCP sockets are supported.";
        public const string SocketClosed = "Socket has been closed.";
        public const string SocketAlreadyClosed = "The socket has been already closed.";
        public const string Socks4OnlyIPv4 = "Socks4 only supports IPv4 protocol.";
        public const string Socks5OnlyIPv4AndIPv6 = "Socks5 only supports IPv4 and IPv6 protocols.";
        /// <summary>
        /// Needs one format argument: string.Format with 42 yields "Socks4 request failed with code
        /// 42.", and calling it with no argument throws a FormatException.
        /// </summary>
        public const string Socks4RequestFailed = "Socks4 request failed with code {0}.";
        /// <summary>
        /// This text and the seven after it match, in order, the reply codes 1 through 8 that the
        /// SOCKS5 standard defines for a failed request.
        /// </summary>
        public const string GeneralServerFailure = "General server failure.";
        public const string ConnectionNotAllowed = "Connection not allowed by ruleset.";
        public const string NetworkUnreachable = "Network unreachable.";
        public const string HostUnreachable = "Host unreachable.";
        public const string ConnectionRefused = "Connection refused.";
        public const string TtlExpired = "TTL expired.";
        public const string CommandNotSupported = "Command not supported.";
        public const string AddressTypeNotSupported = "Address type not supported.";
        public const string UnknownError = "Unknown error.";
        public const string UnknownAddressType = "Unknown address type.";
        public const string InvalidSocks5Response = "Invalid Socks5 response.";
        public const string AuthenticationFailed = "Authentication failed.";
        public const string NoAcceptableAuthenticationMethod = "No acceptable authentication method found.";
        public const string Socks5NotSupported = "Socks5 not supported by the Socks server.";
        public const string NotSupportedByHttpProxy = "This method is not supported by a HTTP proxy.";
        public const string InvalidHttpResponse = "Invalid HTTP response.";
        /// <summary>
        /// The placeholders are out of order: string.Format(HttpProxyError, "x", 502) gives "Error
        /// 502 returned by a HTTP proxy (x).", so the second argument is printed first and both
        /// arguments are required.
        /// </summary>
        public const string HttpProxyError = "Error {1} returned by a HTTP proxy ({0}).";
        public const string IncompleteBlockSent = "An incomplete block of data was sent.";
        public const string ConnectionAttemptTimedOut = "Connection attempt timed out.";
        public const string OperationTimedOut = "An operation timed out.";
    }
}
