using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Rebex.Net;

namespace galnovex
{
    /// <summary>
    /// Provides information about size of incoming data awaiting to be read.
    /// </summary>
    /// <remarks>
    ///This type is intended for internal use only.
    /// </remarks>
    internal class dnzlw : tkzyw
    {
#pragma warning disable SA1201
        /// <summary>
        /// Neither provider field is ever left null by a constructor. The setters, however, accept
        /// null, which duapl tolerates.
        /// </summary>
        private tkzyw primaryProvider;

        private tkzyw secondaryProvider;

        private string debugFormat = "DefaultAvailableProvider: Primary provider- {0} : Secondary provider: {1}";

        /// <summary>
        /// With no source given, both providers report zero bytes available.
        /// </summary>
        public dnzlw()
        {
            primaryProvider = ZeroDataAvailableProvider.Instance;
            secondaryProvider = ZeroDataAvailableProvider.Instance;
        }

        public dnzlw(tkzyw initialProvider)
        {
            if (initialProvider == null)
            {
                throw new ArgumentNullException("initialProvider");
            }

            // A single provider serves as both primary and secondary, so the secondary fallback
            // gives the same answer.
            primaryProvider = secondaryProvider = initialProvider;
        }
#pragma warning restore SA1201

        /// <summary>
        /// Gets or sets a delegate that is used by the <see cref="dnzlw" /> to initialize the instance.
        /// </summary>
        public static Func<dnzlw, dnzlw> InitializeHook
        {
            get { return initializeHook; }
            // Assigning null restores the identity hook, so Create never calls a null delegate.
            // Every Create overload returns whatever this hook returns.
            set { initializeHook = value ?? (p => p); }
        }

        /// <summary>
        /// Gets or sets the primary provider.
        /// </summary>
        public virtual tkzyw ztsvt
        {
            get { return primaryProvider; }
            set { primaryProvider = value; }
        }

        /// <summary>
        /// Gets or sets the secondary provider.
        /// </summary>
        public virtual tkzyw SecondaryProvider
        {
            get { return secondaryProvider; }
            set { secondaryProvider = value; }
        }

        public virtual Task<int> duapl()
        {
            // Falls back from primary to secondary to the zero provider, so a null property never
            // causes a NullReferenceException here.
            var provider = this.ztsvt ?? this.SecondaryProvider ?? ZeroDataAvailableProvider.Instance;
            return provider.duapl();
        }

        public string necah
        {
            get { return vsbil.qxubk(debugFormat, this.ztsvt, this.SecondaryProvider); }
        }

        /// <summary>
        /// Creates an <see cref="dnzlw" /> instance for the given channel.
        /// </summary>
        /// <param name="channel">The channel to create the provider for.</param>
        /// <returns>The <see cref="dnzlw" /> instance for the given channel.</returns>
        public static dnzlw ftgxo(kgcaa channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            // The channel's own provider is preferred over one built from its socket; see
            // CreateInternal.
            var provider = CreateInternal(channel);
            return InitializeHook(new dnzlw(provider));
        }

        /// <summary>
        /// Creates an <see cref="dnzlw" /> instance for the given socket.
        /// </summary>
        /// <param name="socket">The socket to create the provider for.</param>
        /// <returns>The <see cref="dnzlw" /> instance for the given socket.</returns>
        public static dnzlw qeapd(ISocket socket)
        {
            if (socket == null)
            {
                throw new ArgumentNullException("socket");
            }

            // The ISocketExt check comes before the gsbnc check. A socket implementing
            // both uses its own Available count.
            var adp = socket as ISocketExt;
            if (adp != null)
            {
                return InitializeHook(new dnzlw(SocketExtAvailableProvider.Create(adp)));
            }

            var xsocket = socket as gsbnc;
            if (xsocket != null)
            {
                var provider = CreateInternal(xsocket);
                return InitializeHook(new dnzlw(provider));
            }

            // Unrecognised socket types still yield a usable provider that always reports zero.
            return InitializeHook(new dnzlw(ZeroDataAvailableProvider.Instance));
        }

        public static dnzlw Create(tkzyw provider)
        {
            // A null provider makes the constructor throw ArgumentNullException.
            return InitializeHook(new dnzlw(provider));
        }

        private static tkzyw CreateInternal(kgcaa channel)
        {
            // A channel that already implements tkzyw is used directly, without
            // wrapping.
            var adp = channel as tkzyw;
            if (adp != null)
            {
                return adp;
            }

            var xsocket = channel as gsbnc;
            if (xsocket != null)
            {
                return CreateInternal(xsocket);
            }

            return ZeroDataAvailableProvider.Instance;
        }

        /// <summary>
        /// Order of preference: an inner ISocketExt, then the underlying Socket, then zero. The
        /// .NET Socket is consulted only when no inner ISocketExt exists.
        /// </summary>
        private static tkzyw CreateInternal(gsbnc soc)
        {
            var provider =
                soc.cofte
                    .Select(p => p as ISocketExt)
                    .Select<ISocketExt, tkzyw>(SocketExtAvailableProvider.Create);
            if (provider.NoValue)
            {
                provider = soc.wfimt.Select<Socket, tkzyw>(NetSocketAvailableProvider.Create);
            }

            return provider.vzqjk(() => ZeroDataAvailableProvider.Instance);
        }

        /// <summary>
        /// Starts as the identity function, so Create returns the new instance unchanged until a
        /// hook is set.
        /// </summary>
        private static Func<dnzlw, dnzlw> initializeHook = p => p;

        private class SocketExtAvailableProvider : tkzyw
        {
            private const string debugName = "SocketExtAvailableProvider";

            private readonly ISocketExt socketExt;

            public SocketExtAvailableProvider(ISocketExt socketExt)
            {
                if (socketExt == null)
                {
                    throw new ArgumentNullException("socketExt");
                }

                this.socketExt = socketExt;
            }

            public Task<int> duapl()
            {
                // Reads Available synchronously and wraps it in a completed task. No waiting for
                // data happens here.
                return Task.FromResult<int>(socketExt.Available);
            }

            public string necah
            {
                get { return debugName; }
            }

            public static tkzyw Create(ISocketExt socketExt)
            {
                return new SocketExtAvailableProvider(socketExt);
            }
        }

        private class NetSocketAvailableProvider : tkzyw
        {
            private const string debugName = "NetSocketAvailableProvider";

            private readonly Socket socket;

            public NetSocketAvailableProvider(Socket socket)
            {
                if (socket == null)
                {
                    throw new ArgumentNullException("_socket");
                }

                this.socket = socket;
            }

            public Task<int> duapl()
            {
                // Socket.Available throws if the socket has been disposed. The result reflects
                // only data already buffered.
                return Task.FromResult<int>(socket.Available);
            }

            public string necah
            {
                get { return debugName; }
            }

            public static tkzyw Create(Socket socket)
            {
                return new NetSocketAvailableProvider(socket);
            }
        }
    }
}
