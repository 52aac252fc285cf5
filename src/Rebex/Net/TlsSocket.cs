/*
 * Public base of the TLS sockets. It wraps an ISocket; until Negotiate it passes calls to that
 * socket, and Negotiate builds a secured core over it: the TLS 1.3 core (Tls13Core) driving the
 * pipeline of the nvtqt factory when pauig allows TLS 1.3, the legacy core (mbbuk) otherwise.
 * When the peer offers no TLS 1.3, the TLS 1.3 core hands the connection to a legacy core that
 * reads first what was read already (FallBackAsync). From then on data, shutdown and close go
 * through the core.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Securely encrypts and transfers data over a socket.
	/// </summary>
	public class TlsSocket : ISocket, galnovex.ouswc
	{
		private const string NotSupported = "This method is not supported by this socket.";

		private static int counter;

		private readonly ISocket socket;
		private readonly bool ownsSocket;
		private readonly galnovex.nvtqt engineFactory;
		private readonly galnovex.kgcaa plainChannel;
		private readonly int id;

		/// <summary>
		/// Log helper of this socket; its inner writer is the <see cref="LogWriter"/>.
		/// </summary>
		internal readonly galnovex.npfdn jrfaa;

		private TlsParameters parameters;
		private galnovex.equaz core;
		private int? receiveTimeout;
		private int? sendTimeout;
		private bool closed;

		/// <summary>
		/// A socket over a new unconnected socket, used by a TLS 1.3 core that is given no owner.
		/// </summary>
		internal TlsSocket()
			: this(new galnovex.ilcdr(), true, galnovex.mbbkt.ljiuj)
		{
		}

		/// <summary>
		/// Wraps <paramref name="socket"/>; <paramref name="ownsSocket"/> says whether closing this
		/// socket before negotiation closes it too, and <paramref name="engineFactory"/> builds the
		/// TLS 1.3 connections.
		/// </summary>
		internal TlsSocket(ISocket socket, bool ownsSocket, galnovex.nvtqt engineFactory)
		{
			if (socket == null)
				throw new ArgumentNullException("socket");
			if (engineFactory == null)
				throw new ArgumentNullException("engineFactory");

			this.socket = socket;
			this.ownsSocket = ownsSocket;
			this.engineFactory = engineFactory;
			this.plainChannel = new SocketChannel(socket);
			this.id = Interlocked.Increment(ref counter);
			this.jrfaa = new galnovex.npfdn(GetType(), id);
			this.parameters = new TlsParameters();
		}

		/// <summary>
		/// Identifier of this socket in the log.
		/// </summary>
		internal int zfoiu
		{
			get { return id; }
		}

		/// <summary>
		/// Gets or sets the log writer.
		/// </summary>
		public ILogWriter LogWriter
		{
			get { return jrfaa.noawt; }
			set { jrfaa.noawt = value; }
		}

		/// <summary>
		/// Gets or sets the parameters used for the next negotiation.
		/// </summary>
		public TlsParameters Parameters
		{
			get { return gumjj(); }
			set { ajjnp(value); }
		}

		#region Overridable operations

		internal virtual void lwgbj(string host, int port)
		{
			wdmyd();
			socket.Connect(host, port);
		}

		internal virtual void rtjrn(EndPoint remoteEP)
		{
			wdmyd();
			socket.Connect(remoteEP);
		}

		internal virtual IAsyncResult gpibk(string host, int port, AsyncCallback callback, object state)
		{
			throw new NotSupportedException(NotSupported);
		}

		internal virtual IAsyncResult ozeao(EndPoint remoteEP, AsyncCallback callback, object state)
		{
			throw new NotSupportedException(NotSupported);
		}

		internal virtual void vvjjv(IAsyncResult asyncResult)
		{
			throw new NotSupportedException(NotSupported);
		}

		internal virtual void hkrdq()
		{
			throw new NotSupportedException(NotSupported);
		}

		internal virtual void qvhyb()
		{
			throw new NotSupportedException(NotSupported);
		}

		/// <summary>
		/// Stores the parameters the next negotiation uses. Derived sockets keep their own copy
		/// and pass the checked parameters here from zqepg.
		/// </summary>
		internal virtual void ajjnp(TlsParameters value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			parameters = value;
		}

		internal virtual TlsParameters gumjj()
		{
			return parameters;
		}

		/// <summary>
		/// Called before each negotiation; <paramref name="renegotiate"/> is true when the socket is
		/// secured already.
		/// </summary>
		internal virtual void zqepg(bool renegotiate)
		{
		}

		internal virtual galnovex.pljrc xcrmi()
		{
			return galnovex.zgrvc.qojom();
		}

		/// <summary>
		/// Whether the negotiation with <paramref name="parameters"/> runs on the TLS 1.3 core.
		/// </summary>
		internal virtual bool pauig(TlsParameters parameters)
		{
			return (parameters.Version & TlsVersion.TLS13) != 0;
		}

		#endregion

		/// <summary>
		/// Throws when the socket has been closed.
		/// </summary>
		internal void wdmyd()
		{
			if (closed)
				throw new ObjectDisposedException(GetType().Name);
		}

		#region Negotiation

		/// <summary>
		/// Negotiates a secured connection using <see cref="Parameters"/>.
		/// </summary>
		public void Negotiate()
		{
			wdmyd();
			if (core != null)
			{
				zqepg(true);
				core.xqyxi();
				return;
			}

			zqepg(false);
			galnovex.enxxq<TlsVersion> result = CreateCore(parameters).eixil();
			if (result.upylm)
				throw new TlsException(result.spvvk.tvmav);
		}

		/// <summary>
		/// Asynchronously negotiates a secured connection using <see cref="Parameters"/>.
		/// </summary>
		public async Task NegotiateAsync()
		{
			wdmyd();
			if (core != null)
			{
				zqepg(true);
				core.xqyxi();
				return;
			}

			zqepg(false);
			galnovex.enxxq<TlsVersion> result = await CreateCore(parameters).fzdfr().ConfigureAwait(false);
			if (result.upylm)
				throw new TlsException(result.spvvk.tvmav);
		}

		/// <summary>
		/// Builds the core over the plain channel with the negotiation's parameters (those that
		/// zqepg stored through ajjnp).
		/// </summary>
		internal galnovex.equaz CreateCore(TlsParameters negotiated)
		{
			galnovex.equaz created;
			if (pauig(negotiated))
			{
				created = new galnovex.Tls13Core(new galnovex.TlsFallbackContext(plainChannel, socket, this, engineFactory), jrfaa);
			}
			else
			{
				created = CreateLegacyCore(plainChannel);
			}
			return Adopt(created, negotiated);
		}

		/// <summary>
		/// The TLS 1.3 core found that the peer offers no TLS 1.3 (<paramref name="fallback"/>): the
		/// legacy core takes over the connection with the same parameters, reading first the bytes
		/// the TLS 1.3 core has read already.
		/// </summary>
		internal Task<galnovex.enxxq<TlsVersion>> FallBackAsync(galnovex.vatat fallback, TlsParameters negotiated)
		{
			galnovex.PrefetchedDataChannel replay = new galnovex.PrefetchedDataChannel(plainChannel, galnovex.eyczm.qvniw(fallback.ReplayReceivedData));
			// The channel drops the first send, the hello a client's legacy core sends again; a
			// server has sent nothing yet, so its first send (ServerHello) must go out.
			if (fallback.EndPointRole == galnovex.ectur.dkeav)
				replay.kpzay();
			return Adopt(CreateLegacyCore(replay), negotiated).fzdfr();
		}

		private galnovex.mbbuk CreateLegacyCore(galnovex.kgcaa channel)
		{
			galnovex.mbbuk legacy = new galnovex.mbbuk(socket);
			legacy.afmsx(channel);
			legacy.sdmku = this;
			return legacy;
		}

		private galnovex.equaz Adopt(galnovex.equaz created, TlsParameters negotiated)
		{
			created.ogazm = negotiated;
			created.uzabu = jrfaa;
			if (receiveTimeout.HasValue)
				created.uaifb = receiveTimeout.Value;
			if (sendTimeout.HasValue)
				created.amceg = sendTimeout.Value;
			core = created;
			return created;
		}

		#endregion

		#region Connection state

		/// <summary>
		/// Gets the negotiated cipher.
		/// </summary>
		public TlsCipher Cipher
		{
			get { return core != null ? core.dtujg : TlsCipher.okhtk; }
		}

		/// <summary>
		/// Gets whether this socket is the client or the server end.
		/// </summary>
		public TlsConnectionEnd Entity
		{
			get { return core != null ? core.mlypv : gumjj().Entity; }
		}

		/// <summary>
		/// Gets the certificate chain of the server, or null when not known (the cores keep the
		/// server's chain in rkphk and the client's in fcczv on both ends).
		/// </summary>
		public CertificateChain ServerCertificate
		{
			get
			{
				if (core == null)
					return null;
				return core.rkphk;
			}
		}

		/// <summary>
		/// Gets the certificate chain of the client, or null when not known.
		/// </summary>
		public CertificateChain ClientCertificate
		{
			get
			{
				if (core == null)
					return null;
				return core.fcczv;
			}
		}

		public bool Connected
		{
			get { return core != null ? core.Connected : socket.Connected; }
		}

		public EndPoint LocalEndPoint
		{
			get { return socket.LocalEndPoint; }
		}

		public EndPoint RemoteEndPoint
		{
			get { return socket.RemoteEndPoint; }
		}

		public int Timeout
		{
			get { return core != null ? core.Timeout : socket.Timeout; }
			set
			{
				if (core != null)
					core.Timeout = value;
				else
					socket.Timeout = value;
			}
		}

		/// <summary>
		/// Gets or sets the receive timeout; a value set before negotiation is given to the core.
		/// </summary>
		public int ReceiveTimeout
		{
			get { return core != null ? core.uaifb : receiveTimeout ?? socket.Timeout; }
			set
			{
				receiveTimeout = value;
				if (core != null)
					core.uaifb = value;
			}
		}

		/// <summary>
		/// Gets or sets the send timeout; a value set before negotiation is given to the core.
		/// </summary>
		public int SendTimeout
		{
			get { return core != null ? core.amceg : sendTimeout ?? socket.Timeout; }
			set
			{
				sendTimeout = value;
				if (core != null)
					core.amceg = value;
			}
		}

		public bool Poll(int microSeconds, SocketSelectMode mode)
		{
			return core != null ? core.Poll(microSeconds, mode) : socket.Poll(microSeconds, mode);
		}

		void ISocket.Connect(EndPoint remoteEndPoint)
		{
			rtjrn(remoteEndPoint);
		}

		void ISocket.Connect(string host, int port)
		{
			lwgbj(host, port);
		}

		#endregion

		#region Channel binding

		/// <summary>
		/// Gets the channel binding of the given type; empty before negotiation and for types
		/// the core does not offer.
		/// </summary>
		public Rebex.Security.Authentication.ChannelBinding GetChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType)
		{
			return ((galnovex.ouswc)this).cvptj(galnovex.ChannelBindingSpecification.FromType(bindingType));
		}

		/// <summary>
		/// Returns whether the channel binding of the given type can be had.
		/// </summary>
		public bool HasChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType)
		{
			return ((galnovex.ouswc)this).crhvw(galnovex.ChannelBindingSpecification.FromType(bindingType));
		}

		Rebex.Security.Authentication.ChannelBinding galnovex.ouswc.cvptj(galnovex.ChannelBindingSpecification bindingSpecification)
		{
			if (bindingSpecification == null)
				throw new ArgumentNullException("bindingSpecification");
			galnovex.ouswc binding = core as galnovex.ouswc;
			return binding != null ? binding.cvptj(bindingSpecification) : Rebex.Security.Authentication.ChannelBinding.CreateEmpty(bindingSpecification);
		}

		bool galnovex.ouswc.crhvw(galnovex.ChannelBindingSpecification bindingSpecification)
		{
			if (bindingSpecification == null)
				throw new ArgumentNullException("bindingSpecification");
			galnovex.ouswc binding = core as galnovex.ouswc;
			return binding != null && binding.crhvw(bindingSpecification);
		}

		#endregion

		#region Data transfer

		public int Send(byte[] buffer, int offset, int count)
		{
			return Send(buffer, offset, count, SocketFlags.None);
		}

		public int Send(ArraySegment<byte> buffer)
		{
			return Send(buffer.Array, buffer.Offset, buffer.Count, SocketFlags.None);
		}

		public int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			wdmyd();
			return core != null ? core.Send(buffer, offset, count, socketFlags) : socket.Send(buffer, offset, count, socketFlags);
		}

		public int Receive(byte[] buffer, int offset, int count)
		{
			return Receive(buffer, offset, count, SocketFlags.None);
		}

		public int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			wdmyd();
			return core != null ? core.Receive(buffer, offset, count, socketFlags) : socket.Receive(buffer, offset, count, socketFlags);
		}

		public Task<int> SendAsync(ArraySegment<byte> buffer)
		{
			wdmyd();
			return core != null ? core.SendAsync(buffer) : plainChannel.SendAsync(buffer);
		}

		public Task<int> ReceiveAsync(ArraySegment<byte> buffer)
		{
			wdmyd();
			return core != null ? core.ReceiveAsync(buffer) : plainChannel.ReceiveAsync(buffer);
		}

		#endregion

		#region Shutdown and close

		public void Shutdown(SocketShutdown how)
		{
			wdmyd();
			if (core != null)
				core.Shutdown(how);
			else
				socket.Shutdown(how);
		}

		/// <summary>
		/// Asynchronously shuts down sending (a close_notify alert is sent once secured).
		/// </summary>
		public Task ShutdownAsync()
		{
			wdmyd();
			return core != null ? core.ShutdownAsync() : plainChannel.ShutdownAsync();
		}

		/// <summary>
		/// Closes the socket; the core closes the connection under it once it exists.
		/// </summary>
		public void Close()
		{
			if (closed)
				return;
			closed = true;

			if (core != null)
				core.Close();
			else if (ownsSocket)
				socket.Close();
		}

		/// <summary>
		/// Asynchronously closes the socket.
		/// </summary>
		public async Task CloseAsync()
		{
			if (closed)
				return;
			closed = true;

			if (core != null)
				await core.DisposeAsync().ConfigureAwait(false);
			else if (ownsSocket)
				socket.Close();
		}

		public Task DisposeAsync()
		{
			return CloseAsync();
		}

		#endregion

		/// <summary>
		/// The plain socket as a channel: the lower layer of the cores, and the data path of
		/// the asynchronous calls before negotiation.
		/// </summary>
		private sealed class SocketChannel : galnovex.kgcaa
		{
			private readonly ISocket socket;

			public SocketChannel(ISocket socket)
			{
				this.socket = socket;
			}

			public Task<int> ReceiveAsync(ArraySegment<byte> data)
			{
				return Task.Run(() => socket.Receive(data.Array, data.Offset, data.Count, SocketFlags.None));
			}

			/// <summary>
			/// Sends the whole segment, since one socket send may take only a part of it.
			/// </summary>
			public Task<int> SendAsync(ArraySegment<byte> data)
			{
				return Task.Run(() =>
				{
					int sent = 0;
					while (sent < data.Count)
						sent += socket.Send(data.Array, data.Offset + sent, data.Count - sent, SocketFlags.None);
					return sent;
				});
			}

			public Task ShutdownAsync()
			{
				socket.Shutdown(SocketShutdown.Send);
				return Task.CompletedTask;
			}

			public void Dispose()
			{
				socket.Close();
			}

			public Task DisposeAsync()
			{
				socket.Close();
				return Task.CompletedTask;
			}
		}
	}
}
