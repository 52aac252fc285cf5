/*
 * Static socket helpers: read a socket's connection state, take the host name from an endpoint
 * and classify an exception as a timeout.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Rebex.Net;

namespace galnovex {
    internal static class pgkzp {
        public static SocketState obhec(ISocket socket) {
            ISocketExt socketExt = socket as ISocketExt;
            if (socketExt != null)
                return socketExt.GetConnectionState();

            // Without ISocketExt only the Connected flag is available, so the result is either
            // NotConnected or Connected.
            if (!socket.Connected)
                return SocketState.NotConnected;

            return SocketState.Connected;
        }

        public static string gggnd(EndPoint endPoint) {
            IPEndPoint inetEndPoint = endPoint as IPEndPoint;
            if (inetEndPoint != null) {
                if (inetEndPoint.Address == null)
                    return null;
                return inetEndPoint.Address.ToString();
            }

            DnsEndPoint dnsEndPoint = endPoint as DnsEndPoint;
            if (dnsEndPoint != null)
                return dnsEndPoint.Host;

            return null;
        }

        public static bool kwomh(Exception ex) {

            // Walks the whole InnerException chain, so a timeout wrapped at any depth counts, and
            // the first matching link returns true.
            for (Exception innerEx = ex; innerEx != null; innerEx = innerEx.InnerException) {
                if (innerEx is TimeoutException)
                    return true;

                NetworkSessionException ns = innerEx as NetworkSessionException;
                if (ns != null)
                    if (ns.Status == NetworkSessionExceptionStatus.Timeout)
                        return true;

                // A socket error counts as a timeout only when vogzk.trmre reports 10060.
                SocketException se = innerEx as SocketException;
                if (se != null)
                    if (vogzk.trmre(se) == 10060)
                        return true;
            }

            return false;
        }
    }
}
