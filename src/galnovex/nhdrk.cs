using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using galnovex;
using Rebex;
using Rebex.Net;
using Rebex.Net.Tls13;
using Rebex.Net.Tls13.AlertProtocol;
namespace galnovex
{
	/// <summary>
	/// Tls dataflow channel base.
	/// </summary>
	internal abstract class nhdrk : qinkx, kgcaa, aqdlw, pksan, IDisposable, kxhcr, dycni, ydjqt, tkzyw
	{
		public const string mqyeq = "Send operation failed. Data for handshake message/alert should not be empty.";

		public const int sudkq = 3;

		/// <summary>
		/// Message for <see cref="M:galnovex.nhdrk.kelac" /> method.
		/// </summary>
		private static readonly string DisposedMessage = vsbil.yaxws("TLS 1.3: Cannot access a disposed instance ({0}).", "TlsDataFlowChannelBase");

		/// <summary>
		/// Close notification.
		/// </summary>
		protected static readonly ckebz vbgsq = CreateCloseNotify();

		/// <summary>
		/// Alert exception handler.
		/// </summary>
		protected static readonly Func<Exception, Exception> qirdy = new Func<Exception, Exception>(Tls13Exception.CreateGeneralTls13Exception);

		private readonly int channelId;

		private readonly pbztr syncState;

		private CancellationTokenSource dataFlowCts;

		private CancellationTokenSource shutdownCts;

		private rhmoy<vnjnr> protocolState;

		private lmfev logWriter;

		private readonly Func<ewqgn, evwxl> nextStateFunc;

		private vgffe<Task> sendTaskHolder;

		private bool receivePending;

		private long operationKey;

		private readonly Queue<twqcv<byte>> decryptedQueue;

		private Func<wahgh, evwxl, Task> faultHandler;

		private readonly List<swaka> pendingMessages;

		private twqcv<byte> currentSegment;

		private twqcv<byte> currentBuffer;

		private readonly hesqh timeouts;

		/// <summary>
		/// Current message context.
		/// </summary>
		private hriac lastSentMessage;

		private bool receiveFlag;

		private IEnumerable<ewqgn> completedMessages;

		/// <summary>
		/// Gets a required protocol version.
		/// </summary>
		/// <returns>A required protocol version.</returns>
		public abstract string necah { get; }

		/// <summary>
		/// Gets a value indicating whether operation contains async callbacks.
		/// </summary>
		/// <value>True if async callbacks contains; otherwise, false.</value>
		protected abstract bool cautd { get; }

		/// <summary>
		/// Awaits message processing.
		/// </summary>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		public abstract Task<int> duapl();

		protected abstract Task<int> bgwud(yuvyt operation, fifjs<int> completion, ynpzj notificationType);

		protected abstract Task<int> rwrde(twqcv<byte> buffer, ynpzj notificationType, CancellationToken cancellationToken, TimeSpan timeout);

		protected abstract Task<int> kpkbq(ckebz sendDataInfo, rhmoy<vnjnr> closeState, rhmoy<vnjnr> rejoinState, bool isProtected);

		protected abstract Task<int> gggjo(enxxq<hriac> notifications, evwxl nextState);

		protected abstract Task<Task> ywxum();

		protected abstract lyncd byohp(twqcv<byte> buffer, rhmoy<vnjnr> state, fifjs<int> completion, CancellationToken cancellationToken, TimeSpan timeout, bool flag);

		protected abstract hriac doxaa(ckebz sendDataInfo, rhmoy<vnjnr> state, fifjs<int> completion, CancellationToken cancellationToken);

		protected abstract Task<int> ceojl(enxxq<lyncd> notifications, evwxl nextState);

		protected nhdrk(kgmmw tlsDataFlowChannelData)
		{
			if (tlsDataFlowChannelData == null)
			{
				throw new ArgumentNullException("tlsDataFlowChannelData");
			}
			this.channelId = tlsDataFlowChannelData.tobzb;
			this.syncState = new pbztr();
			this.rcavs = rhmoy<vnjnr>.tlfzp;
			this.hznty = tlsDataFlowChannelData.ntddr;
			this.nextStateFunc = tlsDataFlowChannelData.nojah;
			this.fpypg = mmmph.dipdb<wahgh, evwxl>(tlsDataFlowChannelData.pytdr);
			this.timeouts = tlsDataFlowChannelData.qzrzc.melff;
			this.decryptedQueue = new Queue<twqcv<byte>>();
			this.uxwxe = new vgffe<Task>(gxrzd.kpzqg);
			this.operationKey = -1L;
			this.pendingMessages = new List<swaka>();
			this.ikgok = false;
			this.pqsxk = new CancellationTokenSource();
			this.zrwkf = new CancellationTokenSource();
			this.completedMessages = Enumerable.Empty<ewqgn>();
			this.currentSegment = (this.currentBuffer = twqcv<byte>.nmkwy);
		}

		/// <summary>
		/// Gets the channel identifier.
		/// </summary>
		public int tpnxr
		{
			get
			{
				return this.channelId;
			}
		}

		/// <summary>
		/// Gets the synchronization state context.
		/// </summary>
		protected pbztr sjsom
		{
			get
			{
				return this.syncState;
			}
		}

		protected CancellationTokenSource zrwkf
		{
			get
			{
				return this.dataFlowCts;
			}
			private set
			{
				this.dataFlowCts = value;
			}
		}

		/// <summary>
		/// Gets or sets the cancellation token source cancelled on shutdown.
		/// </summary>
		public CancellationTokenSource pqsxk
		{
			get
			{
				return this.shutdownCts;
			}
			private set
			{
				this.shutdownCts = value;
			}
		}

		/// <summary>
		/// Gets the next state function.
		/// </summary>
		protected Func<ewqgn, evwxl> lnjrw
		{
			get
			{
				return this.nextStateFunc;
			}
		}

		/// <summary>
		/// Gets the queue of available decryption results.
		/// </summary>
		/// <value>The queue of available decryption results.</value>
		protected Queue<twqcv<byte>> kxjhh
		{
			get
			{
				return this.decryptedQueue;
			}
		}

		/// <summary>
		/// Gets or sets the fault delegate <see cref="T:System.Threading.Tasks.Task" />.
		/// </summary>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> delegate.</returns>
		protected Func<wahgh, evwxl, Task> fpypg
		{
			get
			{
				return this.faultHandler;
			}
			private set
			{
				this.faultHandler = value;
			}
		}

		/// <summary>
		/// Gets or sets the current protocol state.
		/// </summary>
		/// <returns>The current protocol state.</returns>
		protected rhmoy<vnjnr> rcavs
		{
			get
			{
				return this.protocolState;
			}
			set
			{
				this.protocolState = value;
			}
		}

		/// <summary>
		/// Gets the current log context.
		/// </summary>
		/// <value>The current log context.</value>
		protected lmfev hznty
		{
			get
			{
				return this.logWriter;
			}
			private set
			{
				this.logWriter = value;
			}
		}

		/// <summary>
		/// Reads the next chunk of data from the dataflow queue.
		/// </summary>
		/// <param name="data">Data array.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation,
		/// which contains a size of output payloads.
		/// </returns>
		public virtual Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			if (data.Count == 0)
			{
				return gxrzd.fqzoe;
			}
			return this.rwrde(data, ynpzj.ravzq, CancellationToken.None, this.timeouts.odkzn);
		}

		/// <summary>
		/// Writes a chunk of data to the dataflow queue.
		/// </summary>
		/// <param name="data">Data array.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public virtual Task<int> SendAsync(ArraySegment<byte> data)
		{
			return this.jlniv(new ckebz(data, idujr.ckfrg), rhmoy<vnjnr>.tlfzp, rhmoy<vnjnr>.tlfzp, false);
		}

		/// <summary>
		/// Completes the writing of incoming data, and pauses receiving.
		/// </summary>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public virtual async Task ShutdownAsync()
		{
			// Only the first caller runs the shutdown. Later callers wait for that shutdown to
			// complete.
			if (!this.syncState.ssnra())
			{
				await this.syncState.xhjfg.ConfigureAwait(false);
				return;
			}
			try
			{
				try
				{
					this.hznty.okazy(0, "TLS", "TlsDataFlowChannel - awaiting last send task.");
					// Any fault of the last send is only logged, so shutdown still goes on to send
					// the close notification.
					try
					{
						await this.uxwxe.srkri.ConfigureAwait(false);
					}
					catch (Exception ex)
					{
						this.hznty.okazy(0, "TLS", ex.ToString());
					}
					fifjs<int> completion = new fifjs<int>();
					await this.sopcn(async () => await this.ttwgm(completion).ConfigureAwait(false), completion, ynpzj.ravzq).ConfigureAwait(false);
					// The wait on the sync-state task is bounded by the dispose timeout, so a peer
					// that never answers cannot stall shutdown.
					await dndzk.nckzh(this.syncState.xhjfg, this.timeouts.dgiii).ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					oasry.jvivi(this.hznty, 0, "TLS", "TlsDataFlowChannel - Exception while shutdown: {0}", ex);
				}
			}
			finally
			{
				// The finally block always releases the sync state and cancels the shutdown token,
				// even after a failure or a timeout.
				this.syncState.ijygd();
				this.pqsxk.Cancel();
			}
		}

		/// <summary>
		/// Returns the available bytes in the buffer in the dataflow queue.
		/// </summary>
		/// <param name="notificationType">The available bytes notification type.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public virtual Task<int> zncnx(ynpzj notificationType)
		{
			return this.ytnth(notificationType, this.timeouts.odkzn);
		}

		/// <summary>
		/// Notifies about the available bytes in the buffer in the dataflow queue.
		/// </summary>
		/// <param name="notificationType">The available bytes notification type.</param>
		/// <param name="timeout">Wait for available bytes timeout.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public Task<int> ytnth(ynpzj notificationType, TimeSpan timeout)
		{
			return this.rwrde(twqcv<byte>.nmkwy, notificationType, CancellationToken.None, timeout);
		}

		/// <summary>
		/// Processes a received message.
		/// </summary>
		/// <param name="receivedMessage">The received message.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public async Task xgjov(fvbxk receivedMessage)
		{
			this.sjzww();
			if (receivedMessage == null)
			{
				throw new ArgumentNullException("receivedMessage");
			}
			// A message whose own state is already final is finished with -1 and nothing more is
			// done.
			if (receivedMessage.qheoq.utara == qltvh.eaokf)
			{
				receivedMessage.qheoq.lcppm(-1);
				return;
			}
			lyncd message = receivedMessage.llpci;
			this.receiveFlag = message.iecoi;
			Exception error = null;
			try
			{
				this.syncState.glrgc = true;
				twqcv<byte> data = receivedMessage.lruox;
				int result = 0;
				if (receivedMessage.eizpm == idujr.ckfrg)
				{
					if (data.uvgli)
					{
						this.hznty.okazy(0, "TLS", "TlsDataFlowChannel - Received empty application data.");
						// Empty application data carries nothing to deliver, so the pending
						// receive is set up again in place of finishing with a byte count. When
						// async callbacks are not used, the message is finished with -2.
						if (this.cautd)
						{
							nhdrk.skhup receiveResult = this.meiqo(message.izgkn, this.rcavs, message.qdspb, message.ydabc, message.qcgza);
							await this.ceojl(receiveResult.bedll, receiveResult.tyflb).ConfigureAwait(false);
						}
						else
						{
							message.lcppm(-2);
						}
						return;
					}
					// Data is queued rather than copied when the message allows queuing and either
					// the data is non-empty or older data is still waiting; this keeps bytes in
					// arrival order. result is always 0 at this point, so that part of the check
					// always passes.
					if (this.ShouldEnqueue(message, result, data))
					{
						result = -255;
						this.cgeqr(data);
					}
					else
					{
						result = this.wehwj(receivedMessage.qheoq.izgkn, data);
					}
					message.cgphp();
				}
				else
				{
					// For records other than application data, 1 or -1 is sent back depending on
					// the message flag, unless the message still needs processing below.
					result = (message.fmhwn ? 1 : -1);
					if (RequiresProcessing(message))
					{
						if (this.cautd)
						{
							nhdrk.skhup receiveResult = this.meiqo(message.izgkn, this.rcavs, message.qdspb, message.ydabc, message.qcgza);
							await this.ceojl(receiveResult.bedll, receiveResult.tyflb).ConfigureAwait(false);
						}
						else
						{
							message.lcppm(-2);
						}
						return;
					}
				}
				message.lcppm(result);
				await this.nwzgu().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				error = ex;
			}
			// Errors are handled outside the catch so that the async fault handling can be
			// awaited. The message is faulted first, then the channel is invalidated.
			if (error != null)
			{
				message.ajpvq(error);
				await this.aockd(error, message.qdspb, null).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Writes data to dataflow message queue.
		/// </summary>
		/// <param name="sendMessage">The message to send.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public async Task zsybx(xtaeb sendMessage)
		{
			this.sjzww();
			if (sendMessage == null)
			{
				throw new ArgumentNullException("sendMessage");
			}
			hriac message = sendMessage.mewcf;
			Exception error = null;
			try
			{
				this.syncState.glrgc = true;
				message.lcppm(sendMessage.fbpoy);
			}
			catch (Exception ex)
			{
				error = ex;
			}
			if (error != null)
			{
				await this.aockd(error, message.qdspb, null).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Delivers the message and processes its outcome with exception handling.
		/// </summary>
		/// <param name="message">The message to process.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public async Task teefs(uctsf message)
		{
			this.sjzww();
			Exception error = null;
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				await message.drhnz().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				error = ex;
			}
			if (error != null)
			{
				await this.aockd(error, message.wcojk, message.spwqo()).ConfigureAwait(false);
				message.wcojk.wbgyt(error);
			}
			try
			{
				message.cmrqj();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes application-provided data (client or server message to be sent)
		/// to the dataflow queue.
		/// </summary>
		/// <param name="data">The data array of the dataflow messages send.</param>
		/// <param name="closeState">Determinant of the close protocol needed.</param>
		/// <param name="rejoinState">Determinant of the rejoin protocol needed.</param>
		/// <param name="isProtected">A value indicating whether the message was received
		/// in the protected application message.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public virtual Task<int> jlniv(ckebz data, rhmoy<vnjnr> closeState, rhmoy<vnjnr> rejoinState, bool isProtected)
		{
			this.nyzcn();
			return this.kpkbq(data, closeState, rejoinState, isProtected);
		}

		/// <summary>
		/// Writes application-provided data (client or server message to be sent)
		/// to the dataflow queue.
		/// </summary>
		/// <param name="data">The data array of the dataflow messages send.</param>
		/// <param name="closeState">Determinant of the close protocol needed.</param>
		/// <param name="rejoinState">Determinant of the rejoin protocol needed.</param>
		/// <returns>
		/// The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.
		/// </returns>
		public Task<int> uclmn(ckebz data, rhmoy<vnjnr> closeState, rhmoy<vnjnr> rejoinState)
		{
			return this.jlniv(data, closeState, rejoinState, false);
		}

		/// <summary>
		/// Gets the channel's required abstract protocol state.
		/// </summary>
		/// <returns>The channel's required abstract protocol state object.</returns>
		public virtual async Task<evwxl> gztlf()
		{
			this.sjzww();
			evwxl nextState = null;
			await this.gcocs(() =>
			{
				xkrru message = this.eutbv();
				nextState = this.nextStateFunc(message);
				this.hzcpm(message);
				return gxrzd.kpzqg;
			}, ynpzj.ravzq).ConfigureAwait(false);
			return nextState;
		}

		/// <summary>
		/// Gets or sets the holder of the last send task.
		/// </summary>
		protected vgffe<Task> uxwxe
		{
			get
			{
				return this.sendTaskHolder;
			}
			private set
			{
				this.sendTaskHolder = value;
			}
		}

		protected bool ikgok
		{
			get
			{
				return this.receivePending;
			}
			set
			{
				this.receivePending = value;
			}
		}

		protected long fkgyk
		{
			get
			{
				return this.operationKey;
			}
			set
			{
				this.operationKey = value;
			}
		}

		protected IEnumerable<ewqgn> yajem
		{
			get
			{
				return this.completedMessages;
			}
			set
			{
				this.completedMessages = value;
			}
		}

		/// <summary>
		/// Gets the connection timeouts.
		/// </summary>
		protected hesqh ytrjk
		{
			get
			{
				return this.timeouts;
			}
		}

		/// <summary>
		/// Starts the re-handshake.
		/// </summary>
		/// <param name="newState">The new operational state.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		public virtual Task jhjfy(rhmoy<vnjnr> newState)
		{
			return this.gcocs(() =>
			{
				if (this.rcavs.HasValue)
				{
					// When nothing is pending or no send is in progress, the old state is disposed
					// now. Otherwise the last sent message is signalled and handles the old state
					// itself.
					if (this.pendingMessages.Count == 0 || this.lastSentMessage == null)
					{
						this.rcavs.Value().xhkkx().Dispose();
					}
					else
					{
						this.lastSentMessage.salaz();
					}
				}
				this.rcavs = newState;
				return gxrzd.kpzqg;
			}, ynpzj.rnyvu);
		}

		public virtual void rzrta()
		{
		}

		/// <summary>
		/// Releases all resources used by this TlsDataFlow.
		/// </summary>
		public void Dispose()
		{
			// This blocks until the async dispose is finished; each of its waits is bounded by the
			// dispose timeout.
			chceu.krmok(this.DisposeAsync()).Wait();
		}

		/// <summary>
		/// Releases all resources used by this TlsDataFlow, in the async way.
		/// </summary>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		public async Task DisposeAsync()
		{
			Task task = await dndzk.wepvd<Task>(this.ywxum(), this.timeouts.dgiii).ConfigureAwait(false);
			await dndzk.nckzh(task, this.timeouts.dgiii).ConfigureAwait(false);
		}

		/// <summary>
		/// Sends the close notification when the channel is still open.
		/// </summary>
		/// <param name="completion">A completion source to signal the result.</param>
		/// <returns>A <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected virtual async Task ttwgm(fifjs<int> completion)
		{
			fifjs<int> stateCompletion = this.syncState.kpgmj;
			try
			{
				// The close notification is sent only when the channel is still open and the state
				// allows sending; otherwise both completions end with -1 and nothing is written.
				if (!this.syncState.njjtn || !this.syncState.nrwxd.ybhbw)
				{
					completion.bwsdw(-1);
					stateCompletion.bwsdw(-1);
					return;
				}
				enxxq<hriac> notifications = this.fwwwb();
				hriac message = this.doxaa(nhdrk.vbgsq, rhmoy<vnjnr>.tlfzp, completion, CancellationToken.None);
				evwxl nextState = this.nextStateFunc(message);
				this.hzcpm(message);
				if (this.cautd)
				{
					await this.gggjo(notifications, nextState).ConfigureAwait(false);
				}
				else
				{
					// Without async callbacks, the send runs without being awaited and the caller
					// is released at once with -1.
					chceu.yhyco(this.gggjo(notifications, nextState));
					completion.pibel(-1);
				}
			}
			catch (Exception ex)
			{
				// The failure is passed to both the caller's completion and the sync-state
				// completion, so shutdown waiters do not hang.
				completion.wbgyt(ex);
				stateCompletion.wbgyt(ex);
			}
		}

		/// <summary>
		/// Gets the notification enumerator.
		/// </summary>
		/// <returns>The <see cref="T:galnovex.enxxq`1" /> object.</returns>
		protected enxxq<hriac> fwwwb()
		{
			return weexc.xpkin<hriac>(new wahgh(CreateCloseNotifyAlert()));
		}

		/// <summary>
		/// Awaits message processing (async).
		/// </summary>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected virtual Task nwzgu()
		{
			this.ikgok = false;
			return gxrzd.kpzqg;
		}

		/// <summary>
		/// Runs an operation in the dataflow queue (async).
		/// </summary>
		/// <param name="operation">A function <see cref="T:System.Threading.Tasks.Task" /> delegate to process.</param>
		/// <param name="notificationType">The available bytes event notification type.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected virtual Task<int> gcocs(Func<Task> operation, ynpzj notificationType)
		{
			hzgie wrapper = new hzgie(operation);
			return this.bgwud(wrapper, wrapper.wcojk, notificationType);
		}

		/// <summary>
		/// Runs an operation in the dataflow queue with the given completion source.
		/// </summary>
		/// <param name="operation">A function <see cref="T:System.Threading.Tasks.Task" /> delegate to process.</param>
		/// <param name="completion">An integer task completion source.</param>
		/// <param name="notificationType">The available bytes event notification type.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected virtual Task<int> sopcn(Func<Task> operation, fifjs<int> completion, ynpzj notificationType)
		{
			hzgie wrapper = new hzgie(operation);
			return this.bgwud(wrapper, completion, notificationType);
		}

		/// <summary>
		/// Responds to an exception; the channel is no longer valid.
		/// </summary>
		/// <param name="error">The exception to respond.</param>
		/// <param name="completion">An integer task completion source to bubble the exception.</param>
		/// <param name="nextState">The next expected state.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected Task aockd(Exception error, fifjs<int> completion, evwxl nextState = null)
		{
			// ex starts as the raw error, so if logging or wrapping throws, the finally block
			// still faults the completion with the original error.
			Exception ex = error;
			Task result;
			try
			{
				oasry.jvivi(this.hznty, 0, "TLS", "TlsDataFlowChannel - An exception occurred: {0}", error);
				ex = Tls13Exception.WrapAsTls13Exception(error);
				result = this.nqqsu(error, nextState);
			}
			finally
			{
				if (completion != null)
				{
					completion.wbgyt(ex);
				}
			}
			return result;
		}

		/// <summary>
		/// Releases the current buffer and clears the input queue.
		/// </summary>
		protected void inngz()
		{
			hdzdt.xyckz(this.currentBuffer);
			while (this.decryptedQueue.Count > 0)
			{
				hdzdt.xyckz(this.decryptedQueue.Dequeue());
			}
		}

		/// <summary>
		/// Informs about faulted data flow.
		/// </summary>
		/// <param name="error">The exception description.</param>
		/// <param name="nextState">The next state.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected Task nqqsu(Exception error, evwxl nextState)
		{
			// Invalidation failures are only logged. The finally block always records the error
			// and releases the sync state before the fault handler runs.
			try
			{
				this.syncState.odtqk();
				this.nsgqi();
			}
			catch (Exception ex)
			{
				oasry.jvivi(this.hznty, 0, "TLS", "TlsDataFlowChannel - Exception while invalidating channel: {0}", ex);
			}
			finally
			{
				this.syncState.wcwzi = error;
				this.syncState.ijygd();
			}
			// When no next state is given, a default state object is passed to the fault handler.
			return this.fpypg(error, nextState ?? uupjv.uogdj);
		}

		/// <summary>
		/// Completes channel data queue.
		/// </summary>
		protected virtual void nsgqi()
		{
			// Cancelling the dataflow token stops queued work. Pending messages are moved to the
			// completed sequence before the list is cleared, so they stay reachable after
			// invalidation.
			this.zrwkf.Cancel();
			if (this.pendingMessages.Count > 0)
			{
				this.completedMessages = this.completedMessages.Concat(this.pendingMessages.ToArray<swaka>());
			}
			this.pendingMessages.Clear();
		}

		/// <summary>
		/// Gets the available length in channel data.
		/// </summary>
		/// <returns>The data length in the channel dataflow queue and leftovers.</returns>
		protected int qfijo()
		{
			// This is the total number of readable bytes: all queued segments plus whatever is
			// left of the current partly read segment.
			return this.decryptedQueue.Sum((twqcv<byte> segment) => segment.Length) + this.currentSegment.Length;
		}

		/// <summary>
		/// Adds a message to the pending list.
		/// </summary>
		/// <param name="message">The message.</param>
		protected virtual void hzcpm(swaka message)
		{
			this.pendingMessages.Add(message);
		}

		/// <summary>
		/// Removes a message from the pending list.
		/// </summary>
		/// <param name="message">The processed message.</param>
		protected virtual void vdevy(swaka message)
		{
			this.pendingMessages.Remove(message);
		}

		/// <summary>
		/// Creates a pipeline message.
		/// </summary>
		/// <returns>The pipeline state message.</returns>
		protected virtual xkrru eutbv()
		{
			return new xkrru(default(twqcv<byte>), this.tpnxr, this.laird(), this.zrwkf);
		}

		/// <summary>
		/// Creates a new dataflow operational key.
		/// </summary>
		/// <value>The dataflow new operational key.</value>
		protected virtual long laird()
		{
			// Pre-increment: the key starts at -1, so the first key handed out is 0.
			return ++this.operationKey;
		}

		/// <summary>
		/// Enqueues decrypted array of bytes.
		/// </summary>
		/// <param name="data">Decrypted data.</param>
		protected virtual void cgeqr(twqcv<byte> data)
		{
			this.decryptedQueue.Enqueue(data);
		}

		/// <summary>
		/// Specifies whether there is data available to read.
		/// </summary>
		/// <returns>True if there is data available.</returns>
		protected bool luzpm()
		{
			return !this.currentSegment.uvgli || this.decryptedQueue.Count > 0;
		}

		/// <summary>
		/// Runs the given operation on this channel.
		/// </summary>
		/// <param name="operation">The operation to run.</param>
		/// <param name="state">The current state.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected virtual Task ptjzj(yuvyt operation, evwxl state)
		{
			try
			{
				return operation.flznx(this);
			}
			catch (Exception ex)
			{
				throw Tls13Exception.CreateGeneralTls13Exception(ex);
			}
		}

		/// <summary>
		/// Copies available data into the output segment.
		/// </summary>
		/// <param name="output">Read data.</param>
		/// <param name="received">Received segment.</param>
		/// <returns>The number of bytes copied.</returns>
		protected virtual int wehwj(twqcv<byte> output, twqcv<byte> received)
		{
			// Copies buffered decrypted data into output, oldest first: the partly read current
			// segment, then queued segments. A non-empty received segment becomes the current
			// segment only when nothing is buffered; otherwise it is queued behind older data so
			// byte order is kept.
			int copied = 0;
			bool hasData = this.luzpm();
			if (!received.uvgli)
			{
				if (!hasData)
				{
					this.currentSegment = (this.currentBuffer = received);
					hasData = true;
				}
				else
				{
					this.cgeqr(received);
				}
			}
			int capacity = output.vczol;
			// Example: output has room for 10 bytes, current segment holds 4 and the queue holds
			// one 8-byte segment. The first pass copies 4 and releases that buffer; the second
			// dequeues the 8-byte segment and copies 6, leaving 2 in the current segment, and the
			// loop stops because copied equals capacity.
			while (hasData)
			{
				// The current segment is refilled from the queue only after it is used up, so a
				// partly read segment is always finished before the next one starts.
				if (this.currentSegment.uvgli)
				{
					this.currentSegment = (this.currentBuffer = this.decryptedQueue.Dequeue());
				}
				int count = Math.Min(output.Length, this.currentSegment.Length);
				this.currentSegment.Slice(0, count).ozscp(output);
				copied += count;
				this.currentSegment = this.currentSegment.xbhle(count);
				// The backing buffer is released only once every byte of it has been copied out;
				// currentBuffer keeps the whole buffer while currentSegment moves forward over it.
				if (this.currentSegment.uvgli)
				{
					hdzdt.xyckz(this.currentBuffer);
					this.currentBuffer = twqcv<byte>.nmkwy;
				}
				// The loop stops when the output capacity recorded before copying is reached, even
				// if more data stays buffered for the next read.
				if (capacity == copied)
				{
					break;
				}
				output = output.xbhle(count);
				hasData = this.luzpm();
			}
			return copied;
		}

		/// <summary>
		/// Creates the cancellation token pair for an operation.
		/// </summary>
		/// <param name="cancellationToken">The operation token.</param>
		/// <param name="dataFlowCts">The dataflow cancellation token source.</param>
		/// <returns>The cancellation token pair.</returns>
		protected static nhdrk.wslzk qqeka(CancellationToken cancellationToken, CancellationTokenSource dataFlowCts)
		{
			// If the caller's token cannot be cancelled, the dataflow source itself is used and no
			// linked source is created.
			CancellationTokenSource linkedCts = dataFlowCts;
			if (cancellationToken.CanBeCanceled)
			{
				linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, dataFlowCts.Token);
			}
			return new nhdrk.wslzk(dataFlowCts, linkedCts);
		}

		[Conditional("DEBUG")]
		protected void kelac()
		{
			this.syncState.uxnck<nhdrk>(DisposedMessage);
		}

		protected void nyzcn()
		{
			this.syncState.xmstr(qirdy);
		}

		protected void tkxiv()
		{
			if (this.luzpm())
			{
				return;
			}
			this.syncState.qhzwi(qirdy);
		}

		protected virtual void sjzww()
		{
		}

		/// <summary>
		/// Processes the notifications for the given state.
		/// </summary>
		/// <param name="notifications">The notifications.</param>
		/// <param name="state">The state.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected async Task shsrf(enxxq<yuvyt> notifications, evwxl state)
		{
			swaka message = state.xmbxg as swaka;
			Exception error = null;
			try
			{
				try
				{
					// A message already finished is skipped unless the state forces processing.
					if (!state.ltbds && message.fshtj)
					{
						return;
					}
					if (notifications.upylm)
					{
						await this.lqhde(notifications.spvvk, message, state).ConfigureAwait(false);
					}
					else
					{
						await this.ptjzj(notifications.oxhih, state).ConfigureAwait(false);
						state.ezgsh();
					}
					this.vdevy(message);
				}
				catch (Exception ex)
				{
					error = ex;
				}
			}
			finally
			{
				// The last-sent reference is cleared by matching key even when processing fails,
				// so a later re-handshake does not signal a finished message.
				if (this.lastSentMessage != null && this.lastSentMessage.bfqyo == message.bfqyo)
				{
					this.lastSentMessage = null;
				}
			}
			try
			{
				if (error != null)
				{
					await this.aockd(error, message.qdspb, null).ConfigureAwait(false);
					message.ajpvq(error);
				}
			}
			finally
			{
				// Each message owns its own token source, except when it shares the channel's
				// dataflow or shutdown source. Those two must stay alive for the channel, so they
				// are never disposed here.
				if (!object.ReferenceEquals(message.nkhik, this.zrwkf) && !object.ReferenceEquals(message.nkhik, this.pqsxk))
				{
					message.nkhik.Dispose();
				}
			}
		}

		/// <summary>
		/// Handles an error raised for a message.
		/// </summary>
		/// <param name="error">The error.</param>
		/// <param name="message">The affected message.</param>
		/// <param name="state">The state.</param>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected virtual async Task lqhde(wahgh error, swaka message, evwxl state)
		{
			Exception handlerError = null;
			try
			{
				oasry.jvivi(this.hznty, 0, "TLS", "TlsDataFlowChannel - An exception occurred: {0}", error);
				Exception alertError = mbwch.nzgih(error, message);
				bool isClosing = mbwch.jmgyn(error);
				// A closing alert that arrives while the message is in this state ends the message
				// with -1 without raising an error.
				if (IsClosingState(message, isClosing))
				{
					this.syncState.gljbl(null);
					message.lcppm(-1);
					return;
				}
				// For this alert kind, the error is recorded, the sync state is updated, the last
				// send task is attached to the alert error, and the message ends with -3.
				if (mbwch.xtdpo(error))
				{
					this.syncState.wcwzi = error.ohvti;
					this.syncState.nrwxd.cdccz();
					((vatat)((object)alertError)).gsiov = this.uxwxe;
					message.lcppm(-3);
					return;
				}
				if (mbwch.jteou(error))
				{
					message.lcppm(0);
					return;
				}
				// The non-short-circuit "|" evaluates tyvky even when isClosing is already true.
				if (mbwch.tyvky(error, message) | isClosing)
				{
					if (message.utara == qltvh.kuaom)
					{
						if (isClosing)
						{
							this.syncState.umncg();
							fifjs<int> completion = new fifjs<int>();
							// A close notification is sent back only by the caller that wins the
							// shutdown flag. This stops a second close notification when
							// ShutdownAsync has already started.
							if (this.syncState.ssnra())
							{
								await this.ttwgm(completion).ConfigureAwait(false);
							}
							message.lcppm(0);
						}
						else
						{
							await this.nwzgu().ConfigureAwait(false);
						}
					}
				}
				else
				{
					await this.aockd(alertError, message.qdspb, state).ConfigureAwait(false);
				}
				message.ajpvq(alertError);
			}
			catch (Exception ex)
			{
				handlerError = ex;
			}
			if (handlerError != null)
			{
				await this.aockd(handlerError, message.qdspb, null).ConfigureAwait(false);
				message.ajpvq(handlerError);
			}
		}

		/// <summary>
		/// Prepares a receive operation.
		/// </summary>
		/// <param name="buffer">The output buffer.</param>
		/// <param name="state">The protocol state.</param>
		/// <param name="completion">An integer task completion source.</param>
		/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
		/// <param name="timeout">The waiting timeout.</param>
		/// <returns>The receive operation result.</returns>
		protected virtual nhdrk.skhup meiqo(twqcv<byte> buffer, rhmoy<vnjnr> state, fifjs<int> completion, CancellationToken cancellationToken, TimeSpan timeout)
		{
			this.tkxiv();
			if (!buffer.uvgli && this.luzpm())
			{
				// Data already buffered is returned straight away without queuing a receive
				// message; the returned result has no message, which tells the caller that nothing
				// has to be processed.
				int copied = this.wehwj(buffer, twqcv<byte>.nmkwy);
				if (completion != null)
				{
					completion.bwsdw(copied);
				}
				return new nhdrk.skhup { bedll = null, ecreu = copied };
			}
			// An empty buffer is a request for the available byte count, not a read; unless the
			// state allows it, the sync state check runs and may throw through the alert exception
			// handler.
			if (buffer.uvgli && !this.sjsom.fmfrj)
			{
				this.syncState.qhzwi(qirdy);
			}
			// -255 is the result code for "data is available" used on notification requests; xgjov
			// sets the same code when it queues application data.
			if (buffer.uvgli && this.luzpm())
			{
				if (completion != null)
				{
					completion.bwsdw(-255);
				}
				return new nhdrk.skhup { bedll = null, ecreu = -255 };
			}
			// Only when nothing can be served from the buffers is a receive message created, given
			// its next state and added to the pending list, and the receive marked as pending; the
			// -1 result tells the caller to process the returned message.
			lyncd message = this.byohp(buffer, state, completion, cancellationToken, timeout, this.receiveFlag);
			evwxl nextState = this.nextStateFunc(message);
			this.hzcpm(message);
			this.ikgok = true;
			return new nhdrk.skhup { ecreu = -1, bedll = message, tyflb = nextState };
		}

		/// <summary>
		/// Prepares a send operation.
		/// </summary>
		/// <param name="sendDataInfo">The data to send.</param>
		/// <param name="state">The protocol state.</param>
		/// <param name="completion">An integer task completion source.</param>
		/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
		/// <returns>The message for the send operation.</returns>
		protected virtual nhdrk.iljks tqsqe(ckebz sendDataInfo, rhmoy<vnjnr> state, fifjs<int> completion, CancellationToken cancellationToken)
		{
			this.nyzcn();
			if (sendDataInfo == null)
			{
				throw new ArgumentNullException("sendDataInfo");
			}
			twqcv<byte> data = sendDataInfo.egknk;
			if (data.uvgli)
			{
				// Handshake and alert sends must carry data. Empty application data is allowed.
				if (sendDataInfo.zoysl == idujr.raham || sendDataInfo.zoysl == idujr.nqlwy)
				{
					throw new Tls13Exception(mqyeq);
				}
			}
			hriac message = this.doxaa(sendDataInfo, state, completion, cancellationToken);
			// The message is remembered as the last sent one, so a re-handshake can signal it.
			this.lastSentMessage = message;
			weexc.jelqm<hriac>(message);
			evwxl nextState = this.nextStateFunc(message);
			this.hzcpm(message);
			return new nhdrk.iljks { ijybm = message, delbf = nextState };
		}

		/// <summary>
		/// Completes the channel data queue within the dataflow.
		/// </summary>
		/// <returns>The <see cref="T:System.Threading.Tasks.Task" /> object representing the asynchronous operation.</returns>
		protected async Task wjwhs()
		{
			await this.gcocs(new Func<Task>(this.CompleteChannel), ynpzj.ravzq).ConfigureAwait(false);
		}

		private static bool IsClosingState(ewqgn message, bool isClosing)
		{
			return isClosing && message.utara == qltvh.heitg;
		}

		private bool ShouldEnqueue(ewqgn message, int result, twqcv<byte> data)
		{
			return message.ycapk && result == 0 && (!data.uvgli || this.luzpm());
		}

		private static ckebz CreateCloseNotify()
		{
			tbtsy writer = new tbtsy();
			ddacc buffer = rfrkf.EmptyByteStream.zvdwn();
			try
			{
				ztsuh alert = CreateCloseNotifyAlert();
				writer.wnsjb(alert, buffer);
				// The close notification record is built once, when the type is first used, and
				// shared by all channels.
				return new ckebz(buffer.yaxan(), idujr.raham, alert);
			}
			finally
			{
				if (buffer != null)
				{
					((IDisposable)buffer).Dispose();
				}
			}
		}

		private static bool RequiresProcessing(ewqgn message)
		{
			return !message.ycapk;
		}

		private static ztsuh CreateCloseNotifyAlert()
		{
			return new ztsuh(nalwt.Warning, AlertDescription.CloseNotify);
		}

		private Task CompleteChannel()
		{
			this.nsgqi();
			return gxrzd.kpzqg;
		}

		/// <summary>
		/// Represents a pair of the dataflow cancellation token source and its linked source.
		/// </summary>
		protected struct wslzk
		{
			private CancellationTokenSource dataFlowSource;

			private CancellationTokenSource linkedSource;

			/// <summary>
			/// Initializes a new instance of the <see cref="T:galnovex.nhdrk.wslzk" /> structure.
			/// </summary>
			/// <param name="dataFlowCts">The dataflow data cts.</param>
			/// <param name="linkedCts">The linked cancellation token source.</param>
			public wslzk(CancellationTokenSource dataFlowCts, CancellationTokenSource linkedCts)
			{
				this = default(nhdrk.wslzk);
				if (dataFlowCts == null)
				{
					throw new ArgumentNullException("dataFlowCts");
				}
				this.qdxck = linkedCts;
				this.ehogn = dataFlowCts;
			}

			/// <summary>
			/// Gets the dataflow data cts.
			/// </summary>
			public CancellationTokenSource ehogn
			{
				get
				{
					return this.dataFlowSource;
				}
				private set
				{
					this.dataFlowSource = value;
				}
			}

			/// <summary>
			/// Gets the linked cancellation token source.
			/// </summary>
			/// <value>The cancellation token source.</value>
			public CancellationTokenSource qdxck
			{
				get
				{
					return this.linkedSource;
				}
				private set
				{
					this.linkedSource = value;
				}
			}
		}

		/// <summary>
		/// Incapsulates a message for a send operation.
		/// </summary>
		protected struct iljks
		{
			public hriac ijybm;

			public evwxl delbf;
		}

		/// <summary>
		/// Receive operation result.
		/// </summary>
		protected struct skhup
		{
			public lyncd bedll;

			public int ecreu;

			public evwxl tyflb;
		}
	}
}
