/*
 * Static helpers used when opening and securing connections: they pick a socket factory that
 * carries the session log writer, resolve host names into an IPv4-first address list and
 * upgrade an open socket to TLS. UpgradeToTls
 * first offers the socket to UpgradeWithCustomStream and negotiates a TlsSocket itself only when
 * no custom stream callback is set. OAuthHelper separately builds the bearer login string from a
 * user name and an access token.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using Rebex;
using Rebex.Net;
using System.Text;

namespace galnovex {
    internal static class NetworkHelper {
        #region Socket Factory
        /// <summary>
        /// A null factory yields a new Proxy. For a Proxy, the log writer is set on the result of
        /// Clone rather than on the caller's instance. Any other factory is returned as is, without
        /// a log writer.
        /// </summary>
        public static ISocketFactory GetSocketFactory(ISocketFactory factory, ILogWriter logWriter) {
            if (factory == null) {
                Proxy proxy = new Proxy();
                proxy.LogWriter = logWriter;
                return proxy;
            }
            
            Proxy cloned = factory as Proxy;
            if (cloned == null)
                return factory;

            cloned = cloned.Clone();
            cloned.LogWriter = logWriter;
            return cloned;
        }
        #endregion
        #region Endpoints
        public static IPAddress GetAddress(EndPoint endPoint) {
            IPEndPoint address = endPoint as IPEndPoint;
            if (address == null)
                return null;

            return address.Address;
        }
        #endregion

        #region DNS

        /// <summary>
        /// Two passes put every IPv4 address before every IPv6 one and keep the order within each
        /// family, dropping other families. For example, [v6 A, v4 B, v4 C] becomes [B, C, A].
        /// </summary>
        static IList<IPAddress> OrderAddresses(IPHostEntry host) {
            List<IPAddress> resultList = new List<IPAddress>();

            for (int i = 0; i < host.AddressList.Length; i++) {
                IPAddress localAddress = host.AddressList[i];
                if (localAddress.AddressFamily == AddressFamily.InterNetwork)
                    resultList.Add(localAddress);
            }
            for (int i = 0; i < host.AddressList.Length; i++) {
                IPAddress localAddress = host.AddressList[i];
                if (localAddress.AddressFamily == AddressFamily.InterNetworkV6)
                    resultList.Add(localAddress);
            }
            return resultList;
        }

        public static IList<IPAddress> ResolveHost(string address, int port) {
            // When vogzk.ibfpm yields an endpoint, its single address is returned without any
            // lookup. The port is used only in this call.
            IPEndPoint literalEndpoint = vogzk.ibfpm(address, port);
            if (literalEndpoint != null) {
                return new IPAddress[] { literalEndpoint.Address };
            }

            try {
                IList<IPAddress> addressList = OrderAddresses(vogzk.yghdp(address));
                // An empty ordered list, such as a host with no IPv4 or IPv6 address, becomes
                // HostNotFound inside the try, so it is wrapped like any other lookup failure.
                if (addressList.Count == 0)
                    throw new SocketException((int)SocketError.HostNotFound);
                return addressList;
            } catch (Exception ex) {
                // Every failure, including the one thrown above, surfaces as ProxySocketException
                // with NameResolutionFailure and the original exception as its inner exception.
                throw new ProxySocketException("Unable to resolve host name: " + ex.Message, ProxySocketExceptionStatus.NameResolutionFailure, ex);
            }
        }
        #endregion
        #region TLS Upgrade

        public static ISocket UpgradeToTls(NetworkSession session, SslSettings sslSettings, int timeout, ISocket socket, TlsParameters tlsParameters) {
            session.psdyu(LogLevel.Debug, "Info", "Upgrading connection to {0}.", tlsParameters.hngyp());

            // A configured custom stream callback takes precedence, and a non-null result means no
            // TlsSocket negotiation happens.
            ISocket customSslSocket = UpgradeWithCustomStream(session, sslSettings, socket, tlsParameters);
            if (customSslSocket != null)
                return customSslSocket;

            _ = htqxy.yzzij;
            TlsSocket sslSocket = TlsSocket.dgffr(socket, sslSettings.mmcmm);

            // Parameters, timeout and log writer are all assigned before Negotiate runs the
            // handshake.
            sslSocket.Parameters = tlsParameters;

            sslSocket.Timeout = timeout;
            sslSocket.LogWriter = session.gkxqj;

            try {
                sslSocket.Negotiate();
            } catch {
                sslSocket.Close();
                throw;
            }

            session.psdyu(LogLevel.Debug, "Info", "Connection upgraded to {0}.", TlsCipher.adjlw(sslSocket.Cipher.Protocol));
            return sslSocket;
        }

        public static ISocket UpgradeWithCustomStream(object owner, SslSettings sslSettings, ISocket socket, TlsParameters tlsParameters) {
            Func<object, TlsParameters, Stream, Stream> endpointCustomStreamCallback = sslSettings.sxlqg;
            // A null return tells UpgradeToTls to fall back to its own negotiation.
            if (endpointCustomStreamCallback == null)
                return null;

            if (!(socket is gsbnc) || ((gsbnc)socket).wfimt.NoValue)
                throw new InvalidOperationException("Unable to acquire transport stream.");
            gsbnc currentstreamsocket = (gsbnc)socket;

            // The stream owns the socket, so disposing this NetworkStream also closes that socket.
            // Reads and writes inherit the ISocket timeout.
            NetworkStream transportStream = new NetworkStream(currentstreamsocket.wfimt.Value(), true);
            transportStream.ReadTimeout = socket.Timeout;
            transportStream.WriteTimeout = socket.Timeout;

            Stream customTransportStream = endpointCustomStreamCallback(owner, tlsParameters, transportStream);
            if (customTransportStream == null)
                throw new InvalidOperationException("Unable to acquire custom secure transport stream.");

            // The callback's stream is wrapped into an ISocket that reports the original local and
            // remote endpoints.
            return new nsgzz(new xawkb(customTransportStream), socket.LocalEndPoint, socket.RemoteEndPoint);
        }

        #endregion
    }
    internal class OAuthHelper {

        /// <summary>
        /// Creates Authorization header value based on RFC 7628 "A Set of Simple
        /// Authentication and Security Layer (SASL) Mechanisms for OAuth". 
        /// https://www.rfc-editor.org/rfc/rfc7628.txt
        /// </summary>
        /// <param name="userName">User name to be used in authentication.</param>
        /// <param name="password">Password to be used in authentication.</param>
        /// <returns>Authorization header value with username and password configured.</returns>
        public static string CreateBearerAuthValue(string userName, string password) {
            // The access token is mandatory, while an empty user name returns the token unchanged
            // and unencoded.
            if (string.IsNullOrEmpty(password))
                throw new ArgumentException("Access token cannot be null or empty.", "password");

            if (string.IsNullOrEmpty(userName))
                return password;

            // Authentication discussed in RFC 7628
            string value = string.Format("user={0}{1}" + "auth=Bearer {2}{1}{1}", userName, (char)1, password);
            // Fields are separated by the character with code 1, and the value ends with two of
            // them: user a with token t gives user=a, char 1, auth=Bearer t, char 1, char 1,
            // before Base64. Encoding.ASCII turns non-ASCII characters into question marks.
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(value));
        }
    }
}
