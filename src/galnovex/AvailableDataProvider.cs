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
    internal class AvailableDataProvider : IAvailableDataProvider
    {
#pragma warning disable SA1201
        /// <summary>
        /// Neither provider field is ever left null by a constructor. The setters, however, accept
        /// null, which GetAvailable tolerates.
        /// </summary>
        private IAvailableDataProvider primaryProvider;

        private IAvailableDataProvider secondaryProvider;

        private string debugFormat = "DefaultAvailableProvider: Primary provider- {{0}} : Secondary provider: {{1}}";

        /// <summary>
        /// With no source given, both providers report zero bytes available.
        /// </summary>
        public AvailableDataProvider()
        {
            primaryProvider = ZeroDataAvailableProvider.Instance;
            secondaryProvider = ZeroDataAvailableProvider.Instance;
        }

        public AvailableDataProvider(IAvailableDataProvider initialProvider)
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
        /// Gets or sets a delegate that is used by the <see cref="AvailableDataProvider" /> to initialize the instance.
        /// </summary>
        public static Func<AvailableDataProvider, AvailableDataProvider> InitializeHook
        {
            get { return initializeHook; }
            // Assigning null restores the identity hook, so Create never calls a null delegate.
            // Every Create overload returns whatever this hook returns.
            set { initializeHook = value ?? (p => p); }
        }

        /// <summary>
        /// Gets or sets the primary provider.
        /// </summary>
        public virtual IAvailableDataProvider PrimaryProvider
        {
            get { return primaryProvider; }
            set { primaryProvider = value; }
        }

        /// <summary>
        /// Gets or sets the secondary provider.
        /// </summary>
        public virtual IAvailableDataProvider SecondaryProvider
        {
            get { return secondaryProvider; }
            set { secondaryProvider = value; }
        }

        public virtual Task<int> GetAvailable()
        {
            // Falls back from primary to secondary to the zero provider, so a null property never
            // causes a NullReferenceException here.
            var provider = this.PrimaryProvider ?? this.SecondaryProvider ?? ZeroDataAvailableProvider.Instance;
            return provider.GetAvailable();
        }

        public string DebugString
        {
            get { return StringHelper.Format(debugFormat, this.PrimaryProvider, this.SecondaryProvider); }
        }

        /// <summary>
        /// Creates an <see cref="AvailableDataProvider" /> instance for the given channel.
        /// </summary>
        /// <param name="channel">The channel to create the provider for.</param>
        /// <returns>The <see cref="AvailableDataProvider" /> instance for the given channel.</returns>
        public static AvailableDataProvider Create(IChannelExt channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            // The channel's own provider is preferred over one built from its socket; see
            // CreateInternal.
            var provider = CreateInternal(channel);
            return InitializeHook(new AvailableDataProvider(provider));
        }

        /// <summary>
        /// Creates an <see cref="AvailableDataProvider" /> instance for the given socket.
        /// </summary>
        /// <param name="socket">The socket to create the provider for.</param>
        /// <returns>The <see cref="AvailableDataProvider" /> instance for the given socket.</returns>
        public static AvailableDataProvider Create(ISocket socket)
        {
            if (socket == null)
            {
                throw new ArgumentNullException("socket");
            }

            // The ISocketExt check comes before the ExtendedSocket check. A socket implementing
            // both uses its own Available count.
            var adp = socket as ISocketExt;
            if (adp != null)
            {
                return InitializeHook(new AvailableDataProvider(SocketExtAvailableProvider.Create(adp)));
            }

            var xsocket = socket as ExtendedSocket;
            if (xsocket != null)
            {
                var provider = CreateInternal(xsocket);
                return InitializeHook(new AvailableDataProvider(provider));
            }

            // Unrecognised socket types still yield a usable provider that always reports zero.
            return InitializeHook(new AvailableDataProvider(ZeroDataAvailableProvider.Instance));
        }

        public static AvailableDataProvider Create(IAvailableDataProvider provider)
        {
            // A null provider makes the constructor throw ArgumentNullException.
            return InitializeHook(new AvailableDataProvider(provider));
        }

        private static IAvailableDataProvider CreateInternal(IChannelExt channel)
        {
            // A channel that already implements IAvailableDataProvider is used directly, without
            // wrapping.
            var adp = channel as IAvailableDataProvider;
            if (adp != null)
            {
                return adp;
            }

            var xsocket = channel as ExtendedSocket;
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
        private static IAvailableDataProvider CreateInternal(ExtendedSocket soc)
        {
            var provider =
                soc.InnerSocket
                    .Map(p => p as ISocketExt)
                    .Map<ISocketExt, IAvailableDataProvider>(SocketExtAvailableProvider.Create)
                    .OrElse(
                        () => soc.Socket.Map<Socket, IAvailableDataProvider>(NetSocketAvailableProvider.Create))
                    .ValueOr(() => ZeroDataAvailableProvider.Instance);

            return provider;
        }

        /// <summary>
        /// Starts as the identity function, so Create returns the new instance unchanged until a
        /// hook is set.
        /// </summary>
        private static Func<AvailableDataProvider, AvailableDataProvider> initializeHook = p => p;

        private class SocketExtAvailableProvider : IAvailableDataProvider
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

            public Task<int> GetAvailable()
            {
                // Reads Available synchronously and wraps it in a completed task. No waiting for
                // data happens here.
                return TaskExHelper.FromResult<int>(socketExt.Available);
            }

            public string DebugString
            {
                get { return debugName; }
            }

            public static IAvailableDataProvider Create(ISocketExt socketExt)
            {
                return new SocketExtAvailableProvider(socketExt);
            }
        }

        private class NetSocketAvailableProvider : IAvailableDataProvider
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

            public Task<int> GetAvailable()
            {
                // Socket.Available throws if the socket has been disposed. The result reflects
                // only data already buffered.
                return TaskExHelper.FromResult<int>(socket.Available);
            }

            public string DebugString
            {
                get { return debugName; }
            }

            public static IAvailableDataProvider Create(Socket socket)
            {
                return new NetSocketAvailableProvider(socket);
            }
        }
    }
}
