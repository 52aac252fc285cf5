/*
 * Runs one SOCKS5 server session over a client channel: it negotiates an authentication method,
 * optionally checks a user name and password, reads a single request, and then either connects to
 * the target or waits for an inbound connection before relaying bytes both ways through
 * gxrzd.tyqmy. xypao drives the sequence, and every step parses from one uanrw reader over the
 * client channel. Replies go straight back on that channel through SendPairAsync and
 * SendReplyAsync. Connecting, binding and credential checks come from callbacks in the server's
 * settings, so this class only speaks the wire protocol. hvxah cancels the session token and
 * releases the client channel, client socket and host channel; it runs after each relay and again
 * from Dispose.
 */
namespace galnovex
{
    using System;
    using System.Diagnostics;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Rebex;
    using Rebex.IO;
    using Rebex.Net;

    
    internal class pbnmu : IDisposable
    {
        /// <summary>
        /// Size of the pooled buffer each relay direction rents in CopyAsync (65536 bytes).
        /// </summary>
        const int BufferSize = 64 * 1024;
        /// <summary>
        /// Checked in the client greeting and request, and written as the first byte of every
        /// SOCKS5 reply.
        /// </summary>
        const byte SocksVersion = 5;
        /// <summary>
        /// Version byte of the user name and password exchange, both checked on input and echoed in
        /// its status reply.
        /// </summary>
        const byte AuthVersion = 1;
        const string ExpectedVersionMessage = "Expected SOCKS protocol version.";
        
        /// <summary>
        /// Shared by all sessions and incremented atomically, so the first session created gets id
        /// 1.
        /// </summary>
        static int sessionCounter;

        /// <summary>
        /// Its token goes to the bind callback; hvxah cancels it before closing any channel.
        /// </summary>
        readonly CancellationTokenSource cancellation;
        kgcaa clientChannel;
        /// <summary>
        /// Set only by the Socket constructor and read only for log output, which prints "-" while
        /// it is null.
        /// </summary>
        Socket clientSocket;
        kgcaa hostChannel;
        readonly hfaae settings;
        readonly kiose server;
        readonly lmfev logger;

        int sessionId;
        internal int cveqz { get => sessionId; private set => sessionId = value; }
        EndPoint targetEndPoint;
        /// <summary>
        /// Set only after a connect callback returns a connection; it stays null for bind sessions
        /// and failed connects.
        /// </summary>
        public EndPoint fiqev { get => targetEndPoint; private set => targetEndPoint = value; }
        EndPoint proxyEndPoint;
        /// <summary>
        /// The endpoint the outbound connection reports, which is also sent to the client as the
        /// bound address.
        /// </summary>
        public EndPoint shtjj { get => proxyEndPoint; private set => proxyEndPoint = value; }

        /// <summary>
        /// The chained constructor runs first with the wrapped socket; the raw socket is kept
        /// afterward so logs can show its endpoints.
        /// </summary>
        public pbnmu(Socket socket, kiose server) : this(new mwuld(socket), server) { if (socket == null) { throw new ArgumentNullException(); } clientSocket = socket; }

        
        public pbnmu(kgcaa clientChannel, kiose server)
        {
            if (clientChannel == null)
            {
                throw new ArgumentNullException("clientChannel");
            }

            if (server == null)
            {
                throw new ArgumentNullException("server");
            }

            this.clientChannel = clientChannel;
            cancellation = new CancellationTokenSource();
            settings = server.vctay;
            this.server = server;
            // The atomic increment keeps ids distinct when several sessions are created at the
            // same time.
            cveqz = Interlocked.Increment(ref sessionCounter);
            logger = server.vctay.pouov.rgsly(
                typeof(pbnmu),
                cveqz);

            oasry.cnqnk(
                logger,
                LogLevel.Debug,
                "SocksServer",
                "Creating SOCKS5 session #{0} (server #{1}).",
                cveqz,
                this.server.kmlyl);
        }

        
        /// <summary>
        /// Cancelling first lets a pending bind callback observe the token before its channels go
        /// away. Each SafeDispose swaps its field to null, so a second call, such as the one made
        /// by Dispose after a relay, disposes nothing twice.
        /// </summary>
        public void hvxah()
        {
            cancellation.Cancel();

            SafeDispose(
                ref clientChannel,
                "client channel");
            SafeDispose(
                ref clientSocket,
                "client socket");
            SafeDispose(
                ref hostChannel,
                "host channel");
        }

        
        /// <summary>
        /// Teardown comes before the log line, so "ended" is written only after every resource has
        /// been released.
        /// </summary>
        public void Dispose()
        {
            hvxah();

            oasry.jvivi(
                logger,
                LogLevel.Debug,
                "SocksServer",
                "SOCKS5 session #{0} ended.",
                cveqz);
        }

        
        public async Task xypao()
        {
            // This 1024-element buffer backs the reader for the greeting, the authentication
            // exchange and the request alike.
            var buffer = new utdks<byte>(1024);
            var reader = new uanrw(buffer, clientChannel);

            var method = await NegotiateMethodAsync(
                reader,
                clientChannel)
                .ConfigureAwait(false);
            // Method 0 needs no authentication. Any other selection, including the default pbydx
            // when nothing matched, ends the session unless it is jotxl, since
            // NegotiateMethodAsync has already sent its choice to the client.
            if ((byte)method != 0)
            {
                if (method != vcoxh.jotxl)
                {
                    return;
                }

                // On failure the status reply has already been sent, so the session simply
                // returns.
                if (!await AuthenticateAsync(
                    reader,
                    clientChannel,
                    settings.iphlg)
                    .ConfigureAwait(false))
                {
                    return;
                }
            }

            var request = await ReadRequestAsync(reader)
                .ConfigureAwait(false);
            // Null means the address type was unknown; ReadRequestAsync has already replied with
            // kmkek.
            if (request == null)
            {
                return;
            }

            switch (request.Command)
            {
                case rsbdu.xfvhj:
                    await ConnectAsync(request.EndPoint)
                        .ConfigureAwait(false);
                    break;

                case rsbdu.jzpdc:
                    // Bind is answered only when settings.mjimk is true; otherwise the client gets
                    // the bwqwl reply with an empty address.
                    if (settings.mjimk)
                    {
                        await BindAsync(request.EndPoint)
                            .ConfigureAwait(false);
                    }
                    else
                    {
                        await SendReplyAsync(
                            ilyba.bwqwl,
                            null)
                            .ConfigureAwait(false);
                    }

                    break;

                // Any other command value is refused with bwqwl and the all-zero IPv4 address.
                default:
                    await SendReplyAsync(
                        ilyba.bwqwl,
                        null)
                        .ConfigureAwait(false);
                    break;
            }
        }
        
        /// <summary>
        /// Starts one copy loop from client to host and one from host to client over the same
        /// channels.
        /// </summary>
        Task RelayAsync(kgcaa host) => gxrzd.tyqmy(
                new[]
                {
                    CopyAsync(
                        clientChannel,
                        host,
                        BufferSize,
                        true),
                    CopyAsync(
                        host,
                        clientChannel,
                        BufferSize,
                        false)
                });

        
        /// <summary>
        /// Rents a pooled buffer, forwards exactly the bytes each receive returns, and stops when a
        /// receive yields 0. It then shuts down the target so the peer sees end of stream while the
        /// other direction may still be running.
        /// </summary>
        async Task CopyAsync(kgcaa source, kgcaa target, int bufferSize, bool fromClient)
        {
            using (var lease = jlwsz.jmynr(
                qbjsu<byte>.lsrtl,
                bufferSize))
            {
                var segment = lease.ncagb;

                while (true)
                {
                    var received = await source
                        .ReceiveAsync(segment)
                        .ConfigureAwait(false);
                    // A zero-byte receive means the source has finished sending.
                    if (received == 0)
                    {
                        break;
                    }

                    await rdvsy.bshaw(
                        target,
                        new twqcv<byte>(
                            segment.Array,
                            0,
                            received))
                        .ConfigureAwait(false);
                }
            }

            // Passing the half-close on lets each direction end on its own.
            await target.ShutdownAsync()
                .ConfigureAwait(false);
        }

        
        static byte[] EncodeEndPoint(EndPoint endPoint, out txmso addressType, out ushort port)
        {
            if (endPoint == null)
            {
                addressType = txmso.jgltc;
                port = 0;
                return IPAddress.Any.GetAddressBytes();
            }

            var ipEndPoint = endPoint as IPEndPoint;
            if (ipEndPoint != null)
            {
                var addressBytes = ipEndPoint.Address.GetAddressBytes();
                // IPv4 addresses give 4 bytes and IPv6 addresses give 16, which picks between the
                // two types.
                addressType = addressBytes.Length == 4 ?
                txmso.jgltc :
                txmso.rwoar;
                port = (ushort)ipEndPoint.Port;
                return addressBytes;
            }

            var dnsEndPoint = endPoint as DnsEndPoint;
            if (dnsEndPoint != null)
            {
                var hostBytes = new byte[1 + dnsEndPoint.Host.Length];
                hostBytes[0] = (byte)dnsEndPoint.Host.Length;
                Encoding.ASCII.GetBytes(
                    dnsEndPoint.Host,
                    0,
                    dnsEndPoint.Host.Length,
                    hostBytes,
                    1);
                addressType = txmso.humdb;
                port = (ushort)dnsEndPoint.Port;
                return hostBytes;
            }

            throw new NotSupportedException();
        }

        
        /// <summary>
        /// Follows the two-reply bind pattern. The first success reply carries the listening
        /// endpoint from wqbbs, and the second carries the endpoint of the connection that arrives
        /// through nktbs. The relay and teardown come after that. A missing callback, or one that
        /// returns null, gets the ifqjx reply.
        /// </summary>
        async Task BindAsync(EndPoint endPoint)
        {
            // The callback receives the requested endpoint and the session token, so hvxah can
            // cancel a bind that is still waiting.
            var binding = settings.gdwkg?.Invoke(endPoint, cancellation.Token);
            if (binding == null)
            {
                await SendReplyAsync(
                ilyba.ifqjx,
                null)
                .ConfigureAwait(false);
            }
            else
            {
                var listenEndPoint =
                await binding.wqbbs
                    .ConfigureAwait(false);
                await SendReplyAsync(
                ilyba.wmruu,
                listenEndPoint)
                .ConfigureAwait(false);
                oasry.vpsme(
                logger,
                LogLevel.Info,
                "SocksServer",
                "SOCKS5 Bind on session #{0}: (client) {1} <==> {2} (proxy) {3} <==> (waiting for connection).",
                cveqz,
                clientSocket?.RemoteEndPoint ?? (object)"-",
                clientSocket?.LocalEndPoint ?? (object)"-",
                listenEndPoint);

                var connection =
                    await binding.nktbs
                        .ConfigureAwait(false);
                // Stored before the second reply so hvxah disposes the host channel even if that
                // reply fails.
                hostChannel = connection.uqghd;

                await SendReplyAsync(
                ilyba.wmruu,
                connection.gstyq)
                .ConfigureAwait(false);
                await RelayAsync(connection.uqghd)
                    .ConfigureAwait(false);

                hvxah();
            }
        }
        
        async Task ConnectAsync(EndPoint target)
        {
            var connector = settings.jecsw;
            jvyll connection = null;
            if (connector != null)
            {
                connection = await connector(target)
                    .ConfigureAwait(false);
            }

            if (connection == null)
            {
                await SendReplyAsync(
                    ilyba.ifqjx,
                    null)
                    .ConfigureAwait(false);
            }
            else
            {
                fiqev = target;
                shtjj = connection.dwcau;
                hostChannel = connection.uqghd;
                await SendReplyAsync(
                    ilyba.wmruu,
                    connection.dwcau)
                    .ConfigureAwait(false);
                oasry.vpsme(
                    logger,
                    LogLevel.Info,
                    "SocksServer",
                    "SOCKS5 Connect on session #{0}: (client) {1} <==> {2} (proxy) {3} <==> {4} (target).",
                    cveqz,
                    clientSocket?.RemoteEndPoint ?? (object)"-",
                    clientSocket?.LocalEndPoint ?? (object)"-",
                    connection.dwcau ?? (object)"-",
                    target);
                await RelayAsync(connection.uqghd)
                    .ConfigureAwait(false);

                hvxah();
            }
        }
        
        /// <summary>
        /// Parses the greeting (version, method count, methods) and picks the first offered method
        /// the configuration allows. Without an authenticator only method 0 qualifies; with one,
        /// only jotxl does. So a client offering just method 0 to a server that has an
        /// authenticator leaves the choice at pbydx.
        /// </summary>
        async Task<vcoxh> NegotiateMethodAsync(uanrw reader, aqdlw channel)
        {
            await reader
                .zrbko(2)
                .ConfigureAwait(false);

            reader.gpkum(
                SocksVersion,
                ExpectedVersionMessage);

            // The predicate rejects a count of zero, raising the given message.
            var methodCount = reader.zisvp(
                p => p != 0,
                "At least one SOCKS5 method is expected.");
            await reader.zrbko(
                    methodCount)
                .ConfigureAwait(false);

            var selected = vcoxh.pbydx;
            var methods = reader
                .hzdad
                .yypsk(
                methodCount)
                .innkr();
            try
            {
                while (methods.MoveNext())
                {
                    var method = (vcoxh)methods.Current;
                    if (settings.iphlg == null && (byte)method == 0 ||
                        settings.iphlg != null && method == vcoxh.jotxl)
                    {
                        selected = method;
                        break;
                    }
                }
            }
            finally
            {
                // The enumerator is disposed by hand in finally, just as a foreach loop would do.
                methods.Dispose();
            }

            // Called with the same count used for the scan, after the scan has finished.
            reader.hzdad
                .ynbca(
                methodCount);

            // The selection reply is sent even when nothing matched, so the client learns pbydx
            // before the session ends.
            await SendPairAsync(
                channel,
                SocksVersion,
                (byte)selected)
                .ConfigureAwait(false);

            return selected;
        }

        
        /// <summary>
        /// Parses version, command, a reserved byte that must be 0, the address type, then the
        /// address and a two-byte port. For a domain name of length 11 the reader first takes the
        /// length byte and then waits for 13 more bytes.
        /// </summary>
        async Task<Request> ReadRequestAsync(uanrw reader)
        {
            await reader
                .zrbko(4)
                .ConfigureAwait(false);

            reader.gpkum(
                SocksVersion,
                ExpectedVersionMessage);

            // The command is not validated here; values xypao does not handle fall to its default
            // branch.
            var command = reader.movgz<rsbdu>();
            reader.gpkum(
                0,
                null);

            var addressType = reader.movgz<txmso>();
            EndPoint endPoint;
            switch (addressType)
            {
                case txmso.jgltc:
                    {
                        await reader.zrbko(
                                4 + 2)
                            .ConfigureAwait(false);

                        var address = reader.oxuzm(
                            4);
                        var port = reader.jqcaz();
                        endPoint =
                            new IPEndPoint(
                                new IPAddress(address),
                                port);
                    }
                    break;
                case txmso.rwoar:
                    {
                        await reader.zrbko(
                                16 + 2)
                            .ConfigureAwait(false);

                        var address = reader.oxuzm(
                            16);
                        var port = reader.jqcaz();
                        endPoint =
                            new IPEndPoint(
                                new IPAddress(address),
                                port);
                    }
                    break;
                case txmso.humdb:
                    {
                        var hostLength = await reader.mhrtz()
                            .ConfigureAwait(false);
                        await reader.zrbko(
                                hostLength + 2)
                            .ConfigureAwait(false);

                        var host = reader.etgec(
                            hostLength,
                            p => Encoding.ASCII.GetString(
                                p.yqnzg,
                                p.yuhze,
                                hostLength));
                        var port = reader.jqcaz();
                        endPoint =
                            new DnsEndPoint(
                                host,
                                port);
                    }
                    break;
                // An unknown address type is answered with kmkek. Null tells xypao to stop without
                // reading further.
                default:
                    await SendReplyAsync(
                        ilyba.kmkek,
                        null)
                        .ConfigureAwait(false);
                    return null;
            }

            return new Request(
                command,
                endPoint);
        }

        
        /// <summary>
        /// Atomically takes the field's value and leaves null, then disposes that value if it
        /// implements IDisposable. Errors are logged at Info and swallowed so the remaining
        /// resources still get released.
        /// </summary>
        void SafeDispose<T>(ref T target, string description)
            where T : class
        {
            if (Interlocked.Exchange(
                ref target,
                default(T)) is IDisposable disposable)
            {
                try
                {
                    disposable.Dispose();
                }
                catch (Exception error)
                {
                    oasry.cnqnk(
                        logger,
                        LogLevel.Info,
                        "SocksServer",
                        "Unexpected error while disposing {0}: {1}",
                        description,
                        error);
                }
            }
        }

        
        /// <summary>
        /// Builds version, reply code, reserved 0, address type, address and port. An IPv4 reply is
        /// 10 bytes with the port at offset 8. The pooled array may be longer than needed, so only
        /// length bytes are sent, and the array goes back to the pool in finally.
        /// </summary>
        async Task SendReplyAsync(ilyba reply, EndPoint endPoint)
        {
            var addressBytes = EncodeEndPoint(
                endPoint,
                out txmso addressType,
                out ushort port);

            // Four header bytes plus the address plus two port bytes.
            var length = 6 + addressBytes.Length;
            var message = qbjsu<byte>.lsrtl.drslp(
                length);

            try
            {
                message[0] = SocksVersion;
                message[1] = (byte)reply;
                message[2] = 0;
                message[3] = (byte)addressType;
                Array.Copy(
                    addressBytes,
                    0,
                    message,
                    4,
                    addressBytes.Length);
                aqjgp.xygdo(
                message,
                4 + addressBytes.Length,
                port);

                await rdvsy.bshaw(
                    clientChannel,
                    new twqcv<byte>(
                    message,
                    0,
                    length))
                    .ConfigureAwait(false);
            }
            finally
            {
                qbjsu<byte>.lsrtl.ktqav(
                message,
                false);
            }
        }

        
        /// <summary>
        /// Reads the user name and password exchange: version 1, a name length and name, then a
        /// password length and password, with ASCII decoding. It calls the authenticator and
        /// replies with version 1 plus wmruu on success or ifqjx on failure.
        /// </summary>
        async Task<bool> AuthenticateAsync(uanrw reader, aqdlw channel, iqdug authenticator)
        {
            await reader
                .zrbko(2)
                .ConfigureAwait(false);

            reader.gpkum(
                AuthVersion,
                null);

            var userNameLength = reader.jznsq();
            // The extra byte is the password length that follows the name, so even an empty name
            // waits for one byte.
            await reader.zrbko(
                    userNameLength + 1)
                .ConfigureAwait(false);
            var userName = reader.etgec(
                userNameLength,
                p => Encoding.ASCII.GetString(
                    p.yqnzg,
                    p.yuhze,
                    userNameLength));
            var passwordLength = reader.jznsq();
            var password = await reader.mbcgg(
                passwordLength,
                p => Encoding.ASCII.GetString(
                    p.yqnzg,
                    p.yuhze,
                    passwordLength))
                .ConfigureAwait(false);

            // xypao reaches this method only after jotxl was chosen, and NegotiateMethodAsync
            // chooses jotxl only when iphlg is set.
            var authenticated = await authenticator(
                userName,
                password)
                .ConfigureAwait(false);

            await SendPairAsync(
                channel,
                AuthVersion,
                (byte)(
                    authenticated ?
                        ilyba.wmruu :
                        ilyba.ifqjx))
                .ConfigureAwait(false);

            return authenticated;
        }

        
        /// <summary>
        /// Sends the two-byte replies used for method selection and the authentication status,
        /// returning the pooled array in finally.
        /// </summary>
        static async Task SendPairAsync(aqdlw channel, byte first, byte second)
        {
            var message = qbjsu<byte>.lsrtl.drslp(2);
            message[0] = first;
            message[1] = second;

            try
            {
                await rdvsy.bshaw(
                    channel,
                    new twqcv<byte>(
                        message,
                        0,
                        2))
                    .ConfigureAwait(false);
            }
            finally
            {
                qbjsu<byte>.lsrtl.ktqav(
                message,
                false);
            }
        }

        /// <summary>
        /// Carries the parsed command and target endpoint from ReadRequestAsync to xypao; both
        /// values are fixed at construction.
        /// </summary>
        class Request
        {
            internal rsbdu Command { get; private set; }
            internal EndPoint EndPoint { get; private set; }

            internal Request(rsbdu command, EndPoint endPoint) { this.Command = command; this.EndPoint = endPoint; }
        }
    }
}
