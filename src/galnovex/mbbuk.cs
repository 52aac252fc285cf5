using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;
using Rebex.Security.Authentication;
using Rebex.Security.Certificates;

namespace galnovex
{
    internal class mbbuk : ISocketExt, ISocket, smfqn, IDisposable, equaz, nrtyp, ouswc, kxhcr, kgcaa, aqdlw, pksan, dycni
    {
        private readonly jwpex timeouts = new jwpex(-1);
        internal int zjaaq { get; private set; }

        /// <summary>
        /// Gets the underlying Socket used by this socket.
        /// </summary>
        public Socket cmyaw => jdndz.bgjsr(innerSocket).qlzcc.bmcfw(null);

        /// <summary>
        /// Returns internal socket object as <see cref="ISocketExt"/>.
        /// </summary>
        private ISocketExt Ext
        {
            get
            {
                var ext = innerSocket as ISocketExt;
                if (ext == null) throw new NotSupportedException("This functionality is not supported by this socket type.");
                return ext;
            }
        }

        /// <summary>
        /// Gets or sets the time-out (in milliseconds). The default value is -1, which
        /// specifies an infinite time-out.
        /// </summary>
        public int Timeout
        {
            get => timeouts.lltoa;
            set
            {
                // A new value such as the default -1 (infinite) is stored first. The inner socket
                // then gets the value that jwpex derives from it, not necessarily the raw value.
                timeouts.azfin(value);
                var s = innerSocket;
                if (s != null)
                {
                    s.Timeout = timeouts.xensu;
                }
            }
        }

        /// <summary>
        /// Gets or sets the amount of time the socket will wait to receive data.
        /// </summary>
        public int uaifb
        {
            get => timeouts.lltoa;
            set
            {
                timeouts.avtee(value);
                // If an underlying Socket is present, only its ReceiveTimeout changes. Otherwise
                // the whole inner socket timeout is overwritten, and the send side changes too.
                jdndz.cjwvp s = jdndz.bgjsr(innerSocket);
                rhmoy<Socket> swat = s.qlzcc;
                if (swat.HasValue)
                {
                    swat.Value().ReceiveTimeout = timeouts.xensu;
                    return;
                }
                innerSocket.Timeout = timeouts.xensu;
            }
        }

        /// <summary>
        /// Gets or sets the amount of time the socket will wait for a send operation to complete.
        /// </summary>
        public int amceg
        {
            get => timeouts.wxhyq;
            set
            {
                timeouts.dfsvx(value);
                // Same rule for sends: SendTimeout on the raw Socket when present, otherwise the
                // shared inner Timeout.
                jdndz.cjwvp s = jdndz.bgjsr(innerSocket);
                rhmoy<Socket> swat = s.qlzcc;
                if (swat.HasValue)
                {
                    swat.Value().SendTimeout = timeouts.cdgcb;
                    return;
                }
                innerSocket.Timeout = timeouts.cdgcb;
            }
        }

        /// <summary>
        /// Gets the remote endpoint to which the socket is connected.
        /// </summary>
        public EndPoint RemoteEndPoint => innerSocket.RemoteEndPoint;

        /// <summary>
        /// Gets the local endpoint on which this socket is bound.
        /// </summary>
        public EndPoint LocalEndPoint => innerSocket.LocalEndPoint;

        /// <summary>
        /// Returns information pertaining to the actual socket used by this socket object.
        /// </summary>
        public Rebex.Net.SocketInformation Information => new Rebex.Net.SocketInformation(innerSocket);

        /// <summary>
        /// Gets whether the socket is connected to an endpoint.
        /// </summary>
        public bool Connected
        {
            get
            {
                // Once the socket is secured, the TLS core's view of the connection decides the
                // result, not the raw socket.
                var w = tlsCore;
                if (w != null)
                {
                    chceu.ionzo(w.mvqkv);
                    return w.mvqkv.Result;
                }
                else return innerSocket.Connected;
            }
        }

        /// <summary>
        /// Gets the amount of data that has been received from the network and is available to be read.
        /// </summary>
        public int Available
        {
            get
            {
                var r = reader.duapl(); chceu.ionzo(r);
                return r.Result;
            }
        }

        /// <summary>
        /// Returns the state of the connection.
        /// </summary>
        public SocketState GetConnectionState()
        {
            // A raw connection that reports Connected wins. Otherwise a secured core that is busy,
            // or that still holds buffered data, also counts as connected, so unread plaintext is
            // not lost after the peer closes.
            if (pgkzp.obhec(innerSocket) == SocketState.Connected)
                return SocketState.Connected;

            var w = tlsCore;
            if (w != null)
            {
                if (w.ulxfd)
                    return SocketState.Connected;

                if (w.kgsyu > 0)
                    return SocketState.Connected;
            }

            return SocketState.NotConnected;
        }

        /// <summary>
        /// Determines whether data is available to read or write on the underlying network socket.
        /// </summary>
        /// <param name="microSeconds">The time to block and wait for data, in microseconds.</param>
        /// <param name="mode">Operation whose status is checked for.</param>
        /// <returns>False if no data is available, otherwise True.</returns>
        public bool Poll(int microSeconds, SocketSelectMode mode)
        {
            var w = tlsCore;
            if (w != null)
            {
                // The loop steps the TLS core with eppwh until one of these is true: decrypted
                // data is buffered, the core is at rest with its state equal to pozxa, or the
                // plain socket reports no activity within the timeout. A single poll on the raw
                // socket is not enough, because a readable raw socket may carry only handshake or
                // partial records and no application data.
                while (true)
                {
                    // Data that has already been decrypted counts as readable, even when the raw
                    // socket has nothing pending.
                    if (w.kgsyu > 0)
                        return true;

                    if (!w.ulxfd)
                    {
                        if (w.qjsxx == ofsrs.pozxa)
                            return true;

                        // The timeout is applied again on each pass that reaches this check, so
                        // the total wait can be longer than microSeconds.
                        if (!innerSocket.Poll(microSeconds, mode))
                            return false;
                    }

                    chceu.ionzo(w.eppwh());
                }
            }

            return innerSocket.Poll(microSeconds, mode);
        }

        bool smfqn.xlxfq(int timeout) => Poll(timeout, SocketSelectMode.SelectRead);

        /// <summary>
        /// Gets session id of the current TLS session, or <b>null</b> if socket is not secured.
        /// </summary>
        [Obsolete("SessionID property has been deprecated and will be removed. Use the Session property instead.", true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string uxswn
        {
            get
            {
                var w = tlsCore;
                return (w == null) ? null : w.oyxzm;
            }
        }

        /// <summary>
        /// Gets the current TLS session or <b>null</b> if the socket is plain.
        /// </summary>
        public TlsSession jedyb
        {
            get
            {
                var w = tlsCore;
                return (w == null) ? null : w.rtfcl();
            }
        }

        /// <summary>
        /// Gets cipher of the current TLS session.
        /// </summary>
        public TlsCipher dtujg
        {
            get
            {
                var w = tlsCore;
                return w == null ? TlsCipher.okhtk : w.pufgd;
            }
        }

        /// <summary>
        /// Gets the TLS unique channel binding data, or <b>null</b> if the socket is not secured.
        /// </summary>
        public byte[] xzoxv()
        {
            var w = tlsCore;
            return w == null ? null : w.nzkjw;
        }

        /// <summary>
        /// Gets the peer authentication method, or <b>null</b> if the socket is not secured.
        /// </summary>
        public string pqdov
        {
            get
            {
                var w = tlsCore;
                return w == null ? null : w.usnqi;
            }
        }

        /// <summary>
        /// Gets the server's certificate chain (the peer's on a client, the own on a server), as the
        /// TLS 1.3 core keeps it, or <b>null</b> if the socket is not secured.
        /// </summary>
        public CertificateChain rkphk
        {
            get
            {
                var w = tlsCore;
                return w == null ? null : mlypv == TlsConnectionEnd.Server ? w.dkcvc : w.lkkyo;
            }
        }

        /// <summary>
        /// Gets the client's certificate chain (the own on a client, the peer's on a server), or
        /// <b>null</b> if the socket is not secured.
        /// </summary>
        public CertificateChain fcczv
        {
            get
            {
                var w = tlsCore;
                return w == null ? null : mlypv == TlsConnectionEnd.Server ? w.lkkyo : w.dkcvc;
            }
        }

        /// <summary>
        /// Returns whether this socket is secured.
        /// </summary>
        public bool wprks => tlsCore == null ? false : true;

        /// <summary>
        /// Gets the connection end (client or server) this socket is operating as.
        /// </summary>
        public TlsConnectionEnd mlypv => parameters.Entity;

        /// <summary>
        /// Compression method used by the current TLS session.
        /// </summary>
        public TlsCompressionMethod tnobs => TlsCompressionMethod.None;

        /// <summary>
        /// Gets or sets TLS Parameters. Setting this property to <b>null</b> resets the parameters to their
        /// default values.
        /// </summary>
        public TlsParameters ogazm
        {
            get => parameters;
            set
            {
                // The current parameters are checked first, so the parameters cannot be swapped
                // while a core is using them. An incoming value that is itself marked in use is
                // cloned, so two sockets never share one locked instance.
                if (parameters.fcrjp)
                    throw new InvalidOperationException("Cannot change parameters that are being used for a socket at the moment.");

                // Passing null resets the parameters to a fresh default TlsParameters.
                if (value == null)
                    value = new TlsParameters();

                if (value.fcrjp)
                    parameters = value.Clone();
                else
                    parameters = value;
            }
        }

        private void WriteDebugEvent(TlsDebugEventType p0, kbwtl p1, dczey p2)
        {
            // Session resumption is always logged at Info with its own text, and alerts are never
            // logged here, so both leave before the group-based formatting.
            switch (p0)
            {
                case TlsDebugEventType.ResumingCachedSession:
                    logWriter.Write(LogLevel.Info, typeof(TlsSocket), innerSocket.GetHashCode(), "TLS", "Resuming session.");
                    return;

                case TlsDebugEventType.Alert:
                    return;
            }

            // Event type codes carry their group in the upper 16 bits, so shifting right by 16
            // selects the group used for the prefix and for the StateChange branch below.
            TlsDebugEventGroup group = (TlsDebugEventGroup)((int)p0 >> 16);

            StringBuilder sb = new StringBuilder();
            switch (group)
            {
                case TlsDebugEventGroup.Info:
                    sb.Append("Info ");
                    break;

                // StateChange events build no group text. Only Secured writes anything: the
                // cipher, then the session ID as a byte dump. Every other state change is dropped.
                case TlsDebugEventGroup.StateChange:
                    if (p0 == TlsDebugEventType.Secured)
                    {
                        logWriter.Write(LogLevel.Info, typeof(TlsSocket), innerSocket.GetHashCode(), "TLS", vsbil.yaxws("Connection secured using cipher: {0}.", dtujg));
                        var sessionId = tlsCore.djfui;
                        logWriter.Write(LogLevel.Verbose, typeof(TlsSocket), innerSocket.GetHashCode(), "TLS", "Session ID: ", sessionId, 0, sessionId.Length);
                    }
                    return;
            }

            sb.Append(GetGroupName(group));
            sb.Append(':');
            sb.Append(GetEventTypeName(p0));
            switch (p1)
            {
                case kbwtl.vpeuk:
                    sb.Append(" was sent.");
                    break;
                case kbwtl.uhspd:
                    sb.Append(" was received.");
                    break;
            }
            // The level comes from the event's third argument, so only events marked with that
            // value reach Info. This line identifies the socket by zjaaq, but the lines above use
            // the inner socket's hash code, so the two can differ when the socket was created
            // without an inner socket.
            logWriter.Write(p2 == dczey.quhbw ? LogLevel.Info : LogLevel.Debug, typeof(TlsSocket), zjaaq, "TLS", sb.ToString());
        }

        private static string GetGroupName(TlsDebugEventGroup group)
        {
            switch (group)
            {
                case TlsDebugEventGroup.Info: return "Info";
                case TlsDebugEventGroup.HandshakeMessage: return "HandshakeMessage";
                case TlsDebugEventGroup.Alert: return "Alert";
                case TlsDebugEventGroup.StateChange: return "StateChange";
                case TlsDebugEventGroup.CipherSpec: return "CipherSpec";
                default:
                    return "Group" + group.ToString();
            }
        }

        private static string GetEventTypeName(TlsDebugEventType type)
        {
            switch (type)
            {
                case TlsDebugEventType.ResumingCachedSession: return "ResumingCachedSession";
                case TlsDebugEventType.UnknownMessageType: return "UnknownMessageType";
                case TlsDebugEventType.UnexpectedException: return "UnexpectedException";
                case TlsDebugEventType.HelloRequest: return "HelloRequest";
                case TlsDebugEventType.ClientHello: return "ClientHello";
                case TlsDebugEventType.ServerHello: return "ServerHello";
                case TlsDebugEventType.Certificate: return "Certificate";
                case TlsDebugEventType.ServerKeyExchange: return "ServerKeyExchange";
                case TlsDebugEventType.CertificateRequest: return "CertificateRequest";
                case TlsDebugEventType.ServerHelloDone: return "ServerHelloDone";
                case TlsDebugEventType.CertificateVerify: return "CertificateVerify";
                case TlsDebugEventType.ClientKeyExchange: return "ClientKeyExchange";
                case TlsDebugEventType.Finished: return "Finished";
                case TlsDebugEventType.UnknownHandshakeMessage: return "UnknownHandshakeMessage";
                case TlsDebugEventType.Alert: return "Alert";
                case TlsDebugEventType.Negotiating: return "Negotiating";
                case TlsDebugEventType.Secured: return "Secured";
                case TlsDebugEventType.Closed: return "Closed";
                case TlsDebugEventType.ChangeCipherSpec: return "ChangeCipherSpec";
                default:
                    return "Type" + type.ToString();
            }
        }

        internal void wdlav(TlsDebugEventType p0, kbwtl p1, dczey p2)
        {
            // The debug event is formatted only when a logger is set and its level lets Info
            // messages through. This keeps string building off the handshake path when logging is
            // quiet.
            if (logWriter != null && logWriter.Level <= LogLevel.Info)
            {
                WriteDebugEvent(p0, p1, p2);
            }
        }

        /// <summary>
        /// The extra argument is not passed on, so only the event type, direction and level affect
        /// the log line.
        /// </summary>
        internal void ouutf(TlsDebugEventType p0, kbwtl p1, dczey p2, rrmzw p3)
        {
            if (logWriter != null && logWriter.Level <= LogLevel.Info)
            {
                WriteDebugEvent(p0, p1, p2);
            }
        }

        /// <summary>
        /// The byte range argument is ignored here and the payload is never logged.
        /// </summary>
        internal void fbrov(TlsDebugEventType p0, kbwtl p1, dczey p2, byte[] p3, int p4, int p5)
        {
            if (logWriter != null && logWriter.Level <= LogLevel.Info)
            {
                WriteDebugEvent(p0, p1, p2);
            }
        }

        public mbbuk() : this((ISocket)new ProxySocket()) { }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public mbbuk(AddressFamily addressFamily) : this() { }

        /// <summary>
        /// Initializes a new instance associated with the specified connected <see cref="Socket">Socket</see>.
        /// </summary>
        /// <exception cref="System.ArgumentException">socket must be a TCP stream
        /// socket and must be in blocking mode.</exception>
        public mbbuk(Socket socket) : this((ISocket)new ProxySocket(socket))
        {
            // These checks run after the chained constructor has already wrapped the socket, so a
            // rejected socket has still been handed to a ProxySocket.
            if (socket.SocketType != SocketType.Stream)
                throw new ArgumentException("Only stream sockets are supported.", nameof(socket));

            if (!socket.Blocking)
                throw new ArgumentException("Non-blocking sockets are not supported.", nameof(socket));

            if (socket.ProtocolType != ProtocolType.Tcp)
                throw new ArgumentException("Only TCP sockets are supported.", nameof(socket));
        }

        /// <summary>
        /// Initializes a new instance associated with the specified socket.
        /// </summary>
        public mbbuk(ISocket socket)
        {
            innerSocket = socket;
            reader = dnzlw.qeapd(socket);
            parameters = new TlsParameters();
            // The hash of the inner socket is used as the log identifier, so log lines from this
            // wrapper and from its inner socket share one ID. With no inner socket, the wrapper's
            // own hash is used.
            zjaaq = (innerSocket == null ? GetHashCode() : innerSocket.GetHashCode());
        }

        private ISocket innerSocket;
        private Tls12ProtocolCore tlsCore;
        private bool closed;
        private TlsParameters parameters;
        private ILogWriter logWriter;
        private string hostName;
        private kgcaa channel;
        private TlsSocket attachedSocket;
        private dnzlw reader;

        public int lnwxk(byte[] buffer) => Send(buffer, 0, buffer.Length, SocketFlags.None);

        public int vvlqh(byte[] buffer, SocketFlags socketFlags) => Send(buffer, 0, buffer.Length, socketFlags);

        public int ydnaf(byte[] buffer, int size, SocketFlags socketFlags) => Send(buffer, 0, size, socketFlags);

        public int Send(byte[] buffer, int offset, int size) => Send(buffer, offset, size, SocketFlags.None);

        public int mmclh(ArraySegment<byte> buffer) => Send(buffer.Array, buffer.Offset, buffer.Count, SocketFlags.None);

        public int gobql(byte[] buffer) => Receive(buffer, 0, buffer.Length, SocketFlags.None);

        public int zkeva(byte[] buffer, SocketFlags socketFlags) => Receive(buffer, 0, buffer.Length, socketFlags);

        public int nqkjn(byte[] buffer, int size, SocketFlags socketFlags) => Receive(buffer, 0, size, socketFlags);

        public int Receive(byte[] buffer, int offset, int size) => Receive(buffer, offset, size, SocketFlags.None);

        public int epgok(ArraySegment<byte> buffer) => Receive(buffer.Array, buffer.Offset, buffer.Count, SocketFlags.None);

        /// <summary>
        /// Forces the connection to be secured by switching to the <i>secure</i> communication mode.
        /// </summary>
        public void bhxnr()
        {
            try
            {
                chceu.ionzo(BeginSecuring());
                // The reader is pointed at the new core only after the handshake finishes, so
                // Available keeps reading the plain channel while the handshake is running.
                reader.ztsvt = tlsCore;
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Secures the connection and returns the negotiated TLS version.
        /// </summary>
        public enxxq<TlsVersion> eixil()
        {
            bhxnr();
            // The negotiated version is read from the cipher the core agreed on.
            return (enxxq<TlsVersion>)tlsCore.pufgd.ovnaw();
        }

        /// <summary>
        /// Renegotiates the TLS connection.
        /// </summary>
        public void xqyxi()
        {
            var w = tlsCore;
            if (w == null)
                throw new InvalidOperationException("Socket has not been secured yet.");

            try
            {
                chceu.ionzo(w.eenxv());
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Disables transport layer security, reverting the connection back to the plain communication.
        /// </summary>
        public void fszuu()
        {
            // The core is detached before the null check and before zvzgq runs. If that call
            // throws, the socket is left plain all the same, and the reader still points at the
            // old core, because that reference is cleared only after zvzgq succeeds.
            var w = tlsCore;
            tlsCore = null;

            if (w == null)
                throw new InvalidOperationException("Socket has not been secured yet.");

            chceu.ionzo(w.zvzgq());
            reader.ztsvt = null;
        }

        /// <summary>
        /// Gets or sets the logger used to log all underlying actions.
        /// </summary>
        public ILogWriter uzabu
        {
            get => logWriter;
            set
            {
                logWriter = value;
                var w = tlsCore;
                // A logger set after securing is also passed to the live core. Before securing,
                // BeginSecuring copies it into the core.
                if (w != null) w.ddbuc = value;
            }
        }

        /// <summary>
        /// Gets socket factory that can be used to create sockets of this type.
        /// </summary>
        public ISocketFactory Factory => socketFactory;

        /// <summary>
        /// Establishes a connection to a remote host.
        /// </summary>
        public void Connect(EndPoint remoteEP)
        {
            // The host name is recorded before connecting, so the certificate name check has a
            // name even when the caller never sets ajmwa.
            hostName = pgkzp.gggnd(remoteEP);
            innerSocket.Connect(remoteEP);
        }

        /// <summary>
        /// Establishes a connection to a remote host.
        /// </summary>
        public void Connect(string serverName, int serverPort)
        {
            hostName = serverName;
            innerSocket.Connect(serverName, serverPort);
        }

        /// <summary>
        /// Begins an asynchronous request for a remote host connection.
        /// </summary>
        public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state)
        {
            hostName = pgkzp.gggnd(remoteEP);

            return Ext.BeginConnect(remoteEP, callback, state);
        }

        /// <summary>
        /// Begins an asynchronous request for a remote host connection.
        /// The host is specified by a host name and a port number.
        /// </summary>
        public IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state)
        {
            hostName = serverName;

            return Ext.BeginConnect(serverName, serverPort, callback, state);
        }

        /// <summary>
        /// Ends a pending asynchronous connection request.
        /// </summary>
        public void EndConnect(IAsyncResult asyncResult) => Ext.EndConnect(asyncResult);

        EndPoint ISocketExt.Listen(ISocket socket) => throw new NotSupportedException("This method is no longer supported.");

        IAsyncResult ISocketExt.BeginListen(ISocket socket, AsyncCallback callback, object state) => throw new NotSupportedException("This method is no longer supported.");

        EndPoint ISocketExt.EndListen(IAsyncResult asyncResult) => throw new NotSupportedException("This method is no longer supported.");

        ISocket ISocketExt.Accept() => throw new NotSupportedException("This method is no longer supported.");

        IAsyncResult ISocketExt.BeginAccept(AsyncCallback callback, object state) => throw new NotSupportedException("This method is no longer supported.");

        ISocket ISocketExt.EndAccept(IAsyncResult asyncResult) => throw new NotSupportedException("This method is no longer supported.");

        /// <summary>
        /// Sends data in blocking mode.
        /// </summary>
        /// <returns>The number of bytes sent.</returns>
        public int Send(byte[] buffer, int offset, int size, SocketFlags socketFlags)
        {
            try
            {
                // A successful send always returns the full size requested. Partial sends are
                // never reported.
                chceu.ionzo(SendCore(buffer, offset, size, socketFlags));
                return size;
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Begins an asynchronous send.
        /// </summary>
        public IAsyncResult BeginSend(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, object state)
        {
            Task t = SendAsync(new ArraySegment<byte>(buffer, offset, size));
            return lyvlc.qpfqf(callback, state, t);
        }

        /// <summary>
        /// Ends a pending asynchronous send.
        /// </summary>
        /// <returns>The amount of data sent.</returns>
        public int EndSend(IAsyncResult asyncResult)
        {
            try
            {
                return lyvlc.wurlt<int>(asyncResult);
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Receives data in blocking mode.
        /// </summary>
        /// <returns>
        /// Actual number of bytes received or 0 if the underlying socket has been closed.
        /// </returns>
        public int Receive(byte[] buffer, int offset, int size, SocketFlags socketFlags)
        {
            try
            {
                var t = ReceiveCore(buffer, offset, size, socketFlags);

                chceu.ionzo(t);
                return t.Result;
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Nonblocking receive.
        /// </summary>
        /// <param name="buffer">The buffer where data will be received.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        /// <param name="peek">Peek the data - do not remove it from the buffer.</param>
        /// <exception cref="System.InvalidOperationException">Nonblocking receive is available only for TLS connections.</exception>
        internal int yutig(byte[] buffer, int offset, int count, bool peek)
        {
            try
            {
                var w = tlsCore;
                if (w == null)
                    throw new InvalidOperationException("Non-blocking receive is available only for TLS connections.");

                var t = w.hnncx(buffer, offset, count, peek);

                chceu.ionzo(t);
                return t.Result;
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Begins an asynchronous receive.
        /// </summary>
        public IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, object state)
        {
            var t = ReceiveAsync(new ArraySegment<byte>(buffer, offset, size));
            return lyvlc.qpfqf(callback, state, t);
        }

        /// <summary>
        /// Ends a pending asynchronous read.
        /// </summary>
        /// <returns>The number of bytes received.</returns>
        public int EndReceive(IAsyncResult asyncResult)
        {
            try
            {
                return lyvlc.wurlt<int>(asyncResult);
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Begins securing the connection asynchronously.
        /// </summary>
        public IAsyncResult bzgpb(AsyncCallback callback, object state)
        {
            Task w = fvdwp();
            return lyvlc.qpfqf(callback, state, w);
        }

        /// <summary>
        /// Ends a pending asynchronous securing operation.
        /// </summary>
        public void lpbsk(IAsyncResult asyncResult)
        {
            try
            {
                lyvlc.bxoej(asyncResult);
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Disables sends and/or receives on the socket.
        /// </summary>
        /// <param name="how">One of the SocketShutdown values.</param>
        public void Shutdown(SocketShutdown how)
        {
            var w = tlsCore;

            // The log call uses the default log level.
            uzabu?.Write(default(LogLevel), typeof(TlsSocket), zjaaq, "TLS", "Tls12SocketAsync - shutting down.");

            if (w != null)
                mmmph.brmux<SocketShutdown>(w.siepk, how).Wait();
            else
                mmmph.cihgd(() => innerSocket.Shutdown(how));
        }

        /// <summary>
        /// Closes the socket and releases all resources associated with the object.
        /// </summary>
        public void Close()
        {
            if (closed)
                return;

            closed = true;
            var w = tlsCore;
            tlsCore = null;
            // In plain mode the channel is disposed. If afmsx was never called, the inner socket
            // is closed instead.
            if (w != null)
                chceu.ionzo(w.ahigx());
            else if (channel != null)
                channel.Dispose();
            else
                innerSocket?.Close();
        }

        /// <summary>
        /// Gets or sets the host name used for validation of the remote host name in the certificate.
        /// </summary>
        public string ajmwa
        {
            get => hostName;
            set => hostName = value;
        }

        /// <summary>
        /// Closes the socket and releases all resources associated with the object.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Closes the socket and releases all resources associated with the object.
        /// </summary>
        public async Task DisposeAsync()
        {
            if (closed)
                return;

            closed = true;
            var w = tlsCore;
            tlsCore = null;
            if (w != null)
                await w.ahigx().ConfigureAwait(false);
            else if (channel != null)
                await channel.DisposeAsync().ConfigureAwait(false);
            else
                innerSocket?.Close();
        }

        internal kgcaa ibpsp => channel;

        /// <summary>
        /// Contains socket returned by attached factory.
        /// </summary>
        internal TlsSocket sdmku
        {
            get => attachedSocket;
            set => attachedSocket = value;
        }

        public void afmsx(kgcaa plainChannel) => channel = plainChannel;

        /// <summary>
        /// Asynchronously performs the TLS handshake on the open connection.
        /// </summary>
        public async Task fvdwp()
        {
            try
            {
                await BeginSecuring().ConfigureAwait(false);
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }

            // Same ordering as bhxnr. If the handshake throws, this line is skipped, but tlsCore
            // has already been set inside BeginSecuring.
            reader.ztsvt = tlsCore;
        }

        /// <summary>
        /// Asynchronously secures the connection and returns the negotiated TLS version.
        /// </summary>
        public async Task<enxxq<TlsVersion>> fzdfr()
        {
            await fvdwp().ConfigureAwait(false);
            return (enxxq<TlsVersion>)tlsCore.pufgd.ovnaw();
        }

        public Task wpflm() => throw new InvalidOperationException("This operation requires TLS 1.3 or higher.");

        /// <summary>
        /// Receives data asynchronously.
        /// </summary>
        public async Task<int> ReceiveAsync(ArraySegment<byte> buffer)
        {
            try
            {
                return await ReceiveCore(buffer.Array, buffer.Offset, buffer.Count, SocketFlags.None).ConfigureAwait(false);
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }
        }

        /// <summary>
        /// Sends data asynchronously.
        /// </summary>
        public async Task<int> SendAsync(ArraySegment<byte> buffer)
        {
            try
            {
                await SendCore(buffer, SocketFlags.None).ConfigureAwait(false);
            }
            catch (TimeoutException ex)
            {
                throw CreateTimeoutException(ex);
            }

            return buffer.Count;
        }

        /// <summary>
        /// Notifies the remote host that this socket will no longer be sending data.
        /// </summary>
        public async Task ShutdownAsync()
        {
            var w = tlsCore;
            uzabu?.Write(default(LogLevel), typeof(TlsSocket), zjaaq, "TLS", "Tls12SocketAsync - shutting down.");
            if (w != null)
                await mmmph.ghioa(w.mellx).ConfigureAwait(false);
            else
                mmmph.cihgd(ShutdownSend);
        }

        /// <summary>
        /// Gets the value of the specified channel binding.
        /// </summary>
        /// <param name="bindingSpecification">Channel binding specification.</param>
        public ChannelBinding cvptj(ChannelBindingSpecification bindingSpecification)
        {
            if (bindingSpecification == null)
                throw new ArgumentNullException("bindingSpecification");

            var bindingType = bindingSpecification.Type;
            var tlsSocket = tlsCore;
            // A plain socket returns the CreateEmpty result for every binding type rather than throwing,
            // which matches crhvw returning false.
            if (tlsSocket == null)
                return ChannelBinding.CreateEmpty(bindingSpecification);

            switch (bindingType)
            {
                case ChannelBindingType.TlsUnique:
                    var keyingMaterial = tlsSocket.nzkjw;
                    return ChannelBinding.FromTlsData(bindingSpecification, keyingMaterial);

                case ChannelBindingType.TlsServerEndPoint:
                    // A server-endpoint binding needs the server's leaf certificate. With no chain
                    // or no leaf, it falls back to the same result as an unsupported binding.
                    var servingChain = rkphk;
                    if (servingChain == null || servingChain.LeafCertificate == null)
                        return ChannelBinding.CreateEmpty(bindingSpecification);

                    return servingChain.LeafCertificate.oujsp(ChannelBindingSpecification.TlsServerEndPoint);

                default:
                    return ChannelBinding.CreateEmpty(bindingSpecification);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the specified channel binding can be retrieved.
        /// </summary>
        /// <param name="bindingSpecification">Channel binding specification.</param>
        public bool crhvw(ChannelBindingSpecification bindingSpecification)
        {
            if (bindingSpecification == null)
                throw new ArgumentNullException("bindingSpecification");

            return tlsCore != null && supportedBindings.tsqwi(bindingSpecification.Type);
        }

        /// <summary>
        /// Gets the value of the specified channel binding.
        /// </summary>
        public ChannelBinding GetChannelBinding(ChannelBindingType bindingType) => cvptj(ChannelBindingSpecification.FromType(bindingType));

        /// <summary>
        /// Returns a value that indicates whether the specified channel binding can be retrieved.
        /// </summary>
        public bool HasChannelBinding(ChannelBindingType bindingType) => crhvw(ChannelBindingSpecification.FromType(bindingType));

        private Task BeginSecuring()
        {
            var w = tlsCore;
            if (w != null)
                throw new InvalidOperationException("Socket is already secured.");

            // The parameters are replaced by zxyiq's result before the core is built. This
            // probably locks them (fcrjp), which is why the ogazm setter refuses changes while
            // they are in use.
            parameters = parameters.zxyiq();

            kgcaa rcu = channel;

            // When ifudx is set, the plain channel is wrapped by dntlx before TLS runs over it.
            // The wrapper takes the connection end, so its behaviour depends on whether this side
            // is client or server.
            if (parameters.ifudx)
                rcu = dntlx.vphfc(channel, parameters.gnokn.fetxt, evfmc.zzxux(mlypv));

            // tlsCore is assigned before the handshake starts, so properties and logging callbacks
            // can see the core during negotiation. A second call then fails with "already secured"
            // even if the first handshake failed.
            tlsCore = w = new Tls12ProtocolCore(this, rcu, parameters, hostName);
            // The core shares this timeouts object rather than a copy, so later changes to
            // Timeout, uaifb or amceg also reach the core.
            w.nqbpt = timeouts;
            w.ddbuc = logWriter;

            return w.eenxv();
        }

        private Task<int> ReceiveCore(byte[] buffer, int offset, int count, SocketFlags socketFlags) => ReceiveCore(new ArraySegment<byte>(buffer, offset, count), socketFlags);

        private Task<int> ReceiveCore(ArraySegment<byte> buffer, SocketFlags socketFlags)
        {
            var w = tlsCore;
            // A plain socket reads through the channel set by afmsx, not through innerSocket.
            // afmsx must therefore be called before any plain I/O.
            return w == null ? rdvsy.nmbuf(channel, buffer, Timeout) : w.hnncx(buffer.Array, buffer.Offset, buffer.Count, false);
        }

        private Task SendCore(byte[] buffer, int offset, int count, SocketFlags socketFlags) => SendCore(new ArraySegment<byte>(buffer, offset, count), socketFlags);

        private Task SendCore(ArraySegment<byte> buffer, SocketFlags socketFlags)
        {
            var w = tlsCore;
            return w == null ? rdvsy.rdkyv(channel, buffer, Timeout) : w.akdah(buffer.Array, buffer.Offset, buffer.Count);
        }

        private Exception CreateTimeoutException(TimeoutException tex)
        {
            // The timeout exception type depends on the current mode: a plain TimeoutException
            // when the socket is plain, and a TlsException with Timeout status once it is secured.
            return tlsCore == null ? (Exception)new TimeoutException("The operation was not completed within the specified time limit.", tex) : new TlsException("The operation was not completed within the specified time limit.", NetworkSessionExceptionStatus.Timeout, tex);
        }

        [twiit]
        private static twqcv<ChannelBindingType> supportedBindings = eyczm.qvniw<ChannelBindingType>(new[] { ChannelBindingType.TlsUnique, ChannelBindingType.TlsServerEndPoint });

        private static SocketFactory socketFactory = new SocketFactory();

        private void ShutdownSend() => innerSocket.Shutdown(SocketShutdown.Send);

        private class SocketFactory : ISocketFactory
        {
            public ISocket CreateSocket() => new mbbuk();
        }
    }
}
