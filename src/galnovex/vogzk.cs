/*
 * Socket helpers shared across platforms: the error code of a socket exception.
 */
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
    }
}
