/*
 * Socket helpers shared across platforms: the error code of a socket exception, and turning a
 * host name into an endpoint (an address literal directly, other names through DNS).
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace galnovex {
    internal static class vogzk {
        /// <summary>
        /// The Winsock-numbered error code of the exception (10060 for a timeout), the same on
        /// every platform.
        /// </summary>
        public static int trmre(SocketException ex) {
            return (int)ex.SocketErrorCode;
        }

        /// <summary>
        /// The endpoint for a host given as an IPv4 or IPv6 address literal; null when the host is a
        /// name that has to be resolved.
        /// </summary>
        public static IPEndPoint ibfpm(string host, int port) {
            IPAddress address;
            if (host == null || !IPAddress.TryParse(host, out address))
                return null;

            return new IPEndPoint(address, port);
        }

        /// <summary>
        /// Begins resolving the host name through DNS; tiosh ends it.
        /// </summary>
        public static IAsyncResult owyxc(string host, AsyncCallback callback) {
            return Dns.BeginGetHostEntry(host, callback, null);
        }

        /// <summary>
        /// Ends a resolution begun by owyxc.
        /// </summary>
        public static IPHostEntry tiosh(IAsyncResult asyncResult) {
            return Dns.EndGetHostEntry(asyncResult);
        }

        /// <summary>
        /// Resolves the host name through DNS, blocking the calling thread.
        /// </summary>
        public static IPHostEntry yghdp(string host) {
            return Dns.GetHostEntry(host);
        }

        /// <summary>
        /// The endpoint for the first IPv4 address of the resolved host, or for its first IPv6
        /// address when it has no IPv4 one. A host with neither fails with HostNotFound.
        /// </summary>
        public static IPEndPoint uzmld(IPHostEntry host, int port) {
            if (host == null)
                throw new ArgumentNullException("host");

            IPAddress[] addresses = host.AddressList ?? new IPAddress[0];
            for (int i = 0; i < addresses.Length; i++) {
                if (addresses[i].AddressFamily == AddressFamily.InterNetwork)
                    return new IPEndPoint(addresses[i], port);
            }
            for (int i = 0; i < addresses.Length; i++) {
                if (addresses[i].AddressFamily == AddressFamily.InterNetworkV6)
                    return new IPEndPoint(addresses[i], port);
            }

            throw new SocketException((int)SocketError.HostNotFound);
        }
    }
}
