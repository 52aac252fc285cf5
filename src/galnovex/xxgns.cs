using System;
using System.Threading;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;
using Rebex.Net.Tls13;
using TlsVersion = Rebex.Net.TlsVersion;

namespace galnovex
{
    /// <summary>
    /// Controller responsible for processing handshake protocol messages from dataflow channel.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Initial handshake processing is started in <see cref="qkcio"/>. Incoming messages are passed
    /// to the handshake message node, outgoing handshake protocol messages are sent through the transport channel.
    /// </para>
    /// <para>For system resources saving purposes, it is strongly recommended to use dispose pattern to release <see cref="xxgns"/> resources once not needed.</para>
    /// </remarks>
    internal class xxgns : oinur, kxhcr, IDisposable
    {
        private const string ControllerName = nameof(xxgns);

        // Exception messages text. Not suitable for a resource file due to internal type. 
        public const string s_TaskCompletionSourceNotAvailableExceptionMessage = "Could not start handshake. Handshake dataflow node rejected initial message.";
        public const string s_HandshakeTaskAccessExceptionMessage = "Handshake task is not available. Use method StartHandshakeAsync first!";
        public const string s_HandshakeFailedDefaultExceptionText = "Handshake failed for unknown reason.";
        public const string s_HandshakeFailedExceptionText = "Handshake failed due to: ";
        public const string s_HandshakeTimeoutExceptionText = "The handshake has timed out.";

        private readonly vgffe<fifjs<enxxq<TlsVersion>>> m_handshakeIsComplete;
        private readonly Func<enxxq<ekxze>, evwxl, Task<int>> m_handshakeMessageTargetNode;
        private string m_name;

        private readonly qinkx m_transportChannel;

        private volatile bool m_isDisposed;
        private volatile zfcqq m_currentState;
        private int? m_keyUpdateCountDown;

        private readonly ectur m_localRole;
        private readonly fbflw m_tlsConnectionInfo;
        private readonly bool m_preventHandshake;
        private wahgh m_deferredResult;
        private pdexh m_keyUpdateSource;
        private CancellationTokenSource m_cancellationTokenSource;
        private Task<enxxq<TlsVersion>> m_handshakeTask;

        /// <summary>
        /// Gets human friendly name of the controller.
        /// </summary>
        /// <exception cref="System.ArgumentException">
        /// Throws exception when provided value is null or empty string.
        /// </exception>
        public string Name
        {
            get
            {
                ThrowIfDisposed();
                return m_name ?? ControllerName;
            }
            set
            {
                ThrowIfDisposed();
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException(nameof(value));
                m_name = value;
            }
        }

        /// <summary>
        /// Task that completes when the protocol handshake process finishes.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// Throws exception when performing subscription without previous call of <see cref="qkcio"/>.
        /// </exception>
        public Task gzghf
        {
            get
            {
                ThrowIfDisposed();
                var completionSource = m_handshakeIsComplete.srkri;
                if (completionSource == null)
                    throw new InvalidOperationException(s_HandshakeTaskAccessExceptionMessage);

                return completionSource.qqeqn;
            }
        }

        /// <summary>
        /// <see cref="xxgns"/> constructor
        /// </summary>
        /// <param name="tlsDataFlowChannel">Transport channel instance</param>
        /// <param name="handshakeMessageNode">Node processing handshake messages</param>
        /// <param name="endPointRole">Local end point role</param>
        /// <param name="tlsConnectionInfo">TLS Connection info.</param>
        /// <param name="preventHandshake">Prevents sending acknowledgements and alerts to remote party.</param>
        public xxgns(qinkx tlsDataFlowChannel,
                                            Func<enxxq<ekxze>, evwxl, Task<int>> handshakeMessageNode,
                                            ectur endPointRole,
                                            fbflw tlsConnectionInfo,
                                            bool preventHandshake = false)
        {
            if (tlsDataFlowChannel == null)
                throw new ArgumentNullException(nameof(tlsDataFlowChannel));
            if (handshakeMessageNode == null)
                throw new ArgumentNullException(nameof(handshakeMessageNode));
            if (tlsConnectionInfo == null)
                throw new ArgumentNullException(nameof(tlsConnectionInfo));
            // The default value of the role is rejected, so a role must always be given.
            if (endPointRole == default(ectur))
                throw new ArgumentException(nameof(endPointRole));

            m_transportChannel = tlsDataFlowChannel;
            m_handshakeMessageTargetNode = handshakeMessageNode;
            m_localRole = endPointRole;
            m_tlsConnectionInfo = tlsConnectionInfo;
            m_preventHandshake = preventHandshake;
            m_currentState = zfcqq.hhjmn;
            m_handshakeIsComplete = new vgffe<fifjs<enxxq<TlsVersion>>>();
            m_isDisposed = false;
            m_keyUpdateCountDown = null;
            m_deferredResult = null;
            m_keyUpdateSource = null;
            m_cancellationTokenSource = null;
        }

        /// <summary>
        /// Gets current connection state.
        /// </summary>
        public virtual Task<zfcqq> tgnbj()
        {
            ThrowIfDisposed();
            return chceu.vxofn<zfcqq>(m_currentState);
        }

        /// <summary>
        /// Starts the handshake procedure.
        /// </summary>
        /// <param name="handshakeSettings">Handshake settings</param>
        /// <returns>Task that represents the handshake procedure. Repeated calls return the same task.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Throws exception when provided value <paramref name="handshakeSettings"/> is null.
        /// </exception>
        public virtual Task<enxxq<TlsVersion>> qkcio(efvwe handshakeSettings)
        {
            ThrowIfDisposed();

            if (handshakeSettings == null)
                throw new ArgumentNullException(nameof(handshakeSettings));

            // Fast path for repeated calls: once a completion source exists, the task of the first
            // call is returned and the settings passed now are ignored.
            var completionSource = m_handshakeIsComplete.srkri;
            if (completionSource != null)
                return completionSource.qqeqn;

            // The completion source is installed only if none exists yet, so when two callers
            // race, only the winner starts ExecuteHandshakeAsync and both return the same task
            // below.
            if (m_handshakeIsComplete.xumml(new fifjs<enxxq<TlsVersion>>(), (existing, _) => existing == null))
            {
                m_handshakeTask = ExecuteHandshakeAsync(handshakeSettings);
            }

            return m_handshakeIsComplete.srkri.qqeqn;
        }

        /// <summary>
        /// Handles a flight of handshake messages received from the dataflow channel.
        /// </summary>
        /// <param name="flight">Flight of messages to be handled</param>
        /// <param name="readingEncryptionContext">Reading encryption context</param>
        public async Task fqwiz(enxxq<fvbxk> flight, evwxl readingEncryptionContext)
        {
            try
            {
                // A flight holding a single value is handled as one message, not as a list.
                if (flight.upylm)
                {
                    await HandleMessageAsync(weexc.xpkin<lygyn>(flight.spvvk), readingEncryptionContext).ConfigureAwait(false);
                    return;
                }

                fvbxk messages = flight.oxhih;
                int count = messages.fglpa.Count;
                for (int i = 0; i < count; i++)
                {
                    lygyn message = messages.fglpa[i];
                    await HandleMessageAsync((enxxq<lygyn>)message, readingEncryptionContext).ConfigureAwait(false);
                }

                // Reading is told to continue with -2 while the handshake is still in progress, so
                // further handshake records are expected.
                if (!gzghf.IsCompleted)
                {
                    readingEncryptionContext.xmbxg.lcppm(-2);
                }
            }
            catch (Exception ex)
            {
                oasry.pewus(readingEncryptionContext.hnhfx, LogLevel.Error, "TLS", "An error occurred during handshake:", ex);
                FinishHandshakeTask(ex);
                readingEncryptionContext.xmbxg.ajpvq(ex);
            }
        }

        /// <summary>
        /// Sends a new session ticket once the handshake has completed.
        /// </summary>
        public async Task dgctw()
        {
            ThrowIfDisposed();
            // A session ticket is only sent after the handshake succeeds. If the handshake failed,
            // the exception from gzghf surfaces here.
            await gzghf.ConfigureAwait(false);

            try
            {
                evwxl channelContext = await m_transportChannel.gztlf().ConfigureAwait(false);
                await m_handshakeMessageTargetNode.Invoke(weexc.jelqm<ekxze>(ecrkt.wpely), channelContext).ConfigureAwait(false);
                // Waits for the ticket to be written out, not only handed to the node.
                await channelContext.xmbxg.iogar.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                mvphh.blwsf("HandshakeController-dgctw method failed", ex);
                throw;
            }
        }

        /// <summary>
        /// Releases resources used by this class.
        /// </summary>
        public async Task DisposeAsync()
        {
            await DisposeAsyncCore().ConfigureAwait(false);
        }

        /// <summary>
        /// Releases resources used by this class.
        /// </summary>
        public void Dispose()
        {
            // Blocks the caller until asynchronous disposal finishes.
            chceu.krmok(DisposeAsync()).Wait();
        }

        public override string ToString()
        {
            ThrowIfDisposed();
            return Name ?? ControllerName;
        }

        /// <summary>
        /// Throws ObjectDisposedException if instance has been disposed.
        /// </summary>
        protected virtual void ThrowIfDisposed()
        {
            if (m_isDisposed)
                mvphh.vatvz(GetType());
        }

        /// <summary>
        /// Releases resources used by this class asynchronously.
        /// </summary>
        protected virtual async Task DisposeAsyncCore()
        {
            // Cancels any pending key update wait first, so no key update starts on a channel that
            // is going away.
            m_cancellationTokenSource?.Cancel();

            var completionSource = m_handshakeIsComplete?.srkri;
            if (completionSource != null)
            {
                // The completion source is cancelled before the handshake task is awaited, so that
                // await returns instead of waiting for the remote side. Its exception is ignored
                // on purpose.
                completionSource.sesds();
                try
                {
                    await m_handshakeTask.ConfigureAwait(false);
                }
                catch (Exception)
                {
                }
            }

            // The flag is set last, so members called during disposal do not throw
            // ObjectDisposedException yet.
            m_isDisposed = true;
        }

        /// <summary>
        /// Sends the initial handshake message and waits for the handshake to finish.
        /// </summary>
        /// <param name="handshakeSettings">Handshake settings</param>
        private async Task<enxxq<TlsVersion>> ExecuteHandshakeAsync(efvwe handshakeSettings)
        {
            try
            {
                evwxl channelContext = await m_transportChannel.gztlf().ConfigureAwait(false);

                ekxze initialMessage;
                // Any role other than lqnch sends the dnbik message first; lqnch sends rjwhg.
                if (m_localRole != ectur.lqnch)
                {
                    initialMessage = new dnbik(handshakeSettings);
                }
                else
                {
                    initialMessage = new rjwhg(handshakeSettings);
                }

                enxxq<ekxze> message = weexc.jelqm<ekxze>(initialMessage);
                // The send of the initial message is awaited together with the completion task, so
                // a handshake that completes or fails while the send is still pending is not left
                // waiting on the send alone.
                await gxrzd.zjdjp(m_handshakeMessageTargetNode.Invoke(message, channelContext), m_handshakeIsComplete.srkri.qqeqn).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                FinishHandshakeTask(ex);
            }

            // Errors from the send are not rethrown here; FinishHandshakeTask faults the
            // completion source, and awaiting it surfaces that failure to the caller of
            // qkcio.
            return await m_handshakeIsComplete.srkri.qqeqn.ConfigureAwait(false);
        }

        /// <summary>
        /// Handles a single handshake message.
        /// </summary>
        /// <param name="message">Message to be handled.</param>
        /// <param name="readingEncryptionContext">Reading encryption context</param>
        private async Task HandleMessageAsync(enxxq<lygyn> message, evwxl readingEncryptionContext)
        {
            try
            {
                ThrowIfDisposed();

                // Messages arriving before qkcio has installed a completion source
                // are dropped.
                if (m_handshakeIsComplete.srkri == null)
                    return;

                // After the handshake has completed, incoming messages only update the state and
                // may arm a key update; they are no longer passed to the handshake result or
                // protocol handlers.
                if (m_handshakeIsComplete.srkri.qqeqn.IsCompleted)
                {
                    if (message.htgty)
                    {
                        m_currentState = message.oxhih.gvwpk;
                    }

                    ScheduleKeyUpdate(message);
                    return;
                }

                await message.gdwex<Task>(
                        result => HandleHandshakeResultAsync(result, readingEncryptionContext.xmbxg),
                        record => HandleProtocolMessageAsync(record, readingEncryptionContext))
                    .ConfigureAwait(false);

                // A message that completed the handshake can already carry the key update source
                // for the new keys, so the key update is armed right away.
                if (m_handshakeIsComplete.srkri.qqeqn.IsCompleted)
                {
                    ScheduleKeyUpdate(message);
                }
            }
            catch (Exception ex)
            {
                oasry.pewus(readingEncryptionContext.hnhfx, LogLevel.Error, "TLS", "An error occurred during handshake:", ex);
                FinishHandshakeTask(ex);
            }
        }

        /// <summary>
        /// Schedules a key update once the record limit of the current keys is reached.
        /// </summary>
        /// <param name="message">Handled message</param>
        private void ScheduleKeyUpdate(enxxq<lygyn> message)
        {
            // Nothing is armed for a single result value, for either of the two states that finish
            // the handshake task, or when the message reports jcalu.NoValue.
            if (message.upylm
                || message.oxhih.gvwpk == zfcqq.rwrpu
                || message.oxhih.gvwpk == zfcqq.mridd
                || message.oxhih.jcalu.NoValue)
            {
                return;
            }

            pdexh keyUpdateSource = message.oxhih.jcalu.Value().ssbmr;
            // The same source arrives with every message under the current keys; arming it again
            // would cancel and recreate the pending wait each time.
            if (ReferenceEquals(m_keyUpdateSource, keyUpdateSource))
                return;

            // Cancelling the previous wait keeps only one key update pending, the one tied to the
            // newest source.
            m_cancellationTokenSource?.Cancel();
            m_cancellationTokenSource = new CancellationTokenSource();
            chceu.yhyco(chceu.bulpk<qltvh, Task>(dndzk.meure<qltvh>(keyUpdateSource.yhwiy, m_cancellationTokenSource.Token), new Func<Task<qltvh>, Task>(InitiateKeyUpdateAsync)));
            // The source is recorded only after the continuation is scheduled, so the reference
            // check above matches only a source that is being waited on.
            m_keyUpdateSource = keyUpdateSource;
        }

        /// <summary>
        /// Sends a key update message after the record limit has been reached.
        /// </summary>
        /// <param name="maxRecordsReachedTask">Task signalling the reached record limit</param>
        private async Task InitiateKeyUpdateAsync(Task<qltvh> maxRecordsReachedTask)
        {
            try
            {
                // A cancelled wait means a newer source replaced this one or the controller was
                // disposed; no key update is sent for it.
                if (maxRecordsReachedTask.IsCanceled || maxRecordsReachedTask.IsFaulted)
                {
                    mvphh.blwsf("HandshakeController-initiateKeyUpdate maxRecordsReachedTask failed", maxRecordsReachedTask.Exception);
                    return;
                }

                evwxl channelContext = await m_transportChannel.gztlf().ConfigureAwait(false);
                await m_handshakeMessageTargetNode.Invoke(weexc.jelqm<ekxze>(new xjkzh()), channelContext).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                mvphh.blwsf("HandshakeController-initiateKeyUpdate method failed", ex);
            }
        }

        /// <summary>
        /// Handles a protocol message and acknowledges it when required.
        /// </summary>
        /// <param name="message">Message to be handled.</param>
        /// <param name="readingEncryptionContext">Reading encryption context</param>
        private async Task HandleProtocolMessageAsync(lygyn message, evwxl readingEncryptionContext)
        {
            try
            {
                m_currentState = message.gvwpk;
                HandleStateChange();

                // After completion, every protocol message is acknowledged on the reading context,
                // and nothing is sent on the transport channel.
                if (gzghf.IsCompleted)
                {
                    if (!m_preventHandshake)
                    {
                        readingEncryptionContext.ezgsh();
                    }
                    return;
                }

                // On the handshake path an acknowledgement is sent only every Nth protocol
                // message, where N is read from the reading state. It is never sent when
                // acknowledgements are prevented.
                if (CountDownReached(readingEncryptionContext) && !m_preventHandshake)
                {
                    readingEncryptionContext.ezgsh();
                    await m_transportChannel.zncnx(ynpzj.rnyvu).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                FinishHandshakeTask(ex);
            }
        }

        private bool CountDownReached(evwxl readingEncryptionContext)
        {
            // The count is taken from the reading state on first use and again after each time it
            // reaches zero. With a value of 3, the calls return false, false, true, then it starts
            // over.
            if (!m_keyUpdateCountDown.HasValue)
            {
                m_keyUpdateCountDown = readingEncryptionContext.xmbxg.wgjgd;
            }

            // If the reading state gives zero, or if the count is already zero, the decrement goes
            // below zero and this method never returns true for that count.
            m_keyUpdateCountDown--;
            if (m_keyUpdateCountDown != 0)
                return false;

            m_keyUpdateCountDown = null;
            return true;
        }

        /// <summary>
        /// Reacts to the current connection state.
        /// </summary>
        private void HandleStateChange()
        {
            switch (m_currentState)
            {
                case zfcqq.lvsbt:
                case zfcqq.wuzot:
                    m_tlsConnectionInfo.bcdwl();
                    // The completion source is set to TLS 1.3 here. The second call on
                    // tlsConnectionInfo runs only if that fails because the handshake task already
                    // faulted or was cancelled.
                    if (!m_handshakeIsComplete.srkri.bwsdw((enxxq<TlsVersion>)TlsVersion.TLS13)
                        && (m_handshakeIsComplete.srkri.qqeqn.IsFaulted || m_handshakeIsComplete.srkri.qqeqn.IsCanceled))
                    {
                        m_tlsConnectionInfo.pcgge();
                    }
                    break;
                case zfcqq.mridd:
                case zfcqq.rwrpu:
                    // Passing null completes the handshake task with the default failure text,
                    // since no exception is available.
                    FinishHandshakeTask(null);
                    break;
            }
        }

        /// <summary>
        /// Handles the result of the handshake message node.
        /// </summary>
        /// <param name="result">Handshake result</param>
        /// <param name="state">Reading state</param>
        private async Task HandleHandshakeResultAsync(wahgh result, ewqgn state)
        {
            try
            {
                // While the connection is in state tptee or kdiyt and the reading state is heitg,
                // the result is held back, not finished. Only the first such result that fails
                // mbwch.pjdok is kept.
                if (state.utara == qltvh.heitg && (m_currentState == zfcqq.tptee || m_currentState == zfcqq.kdiyt))
                {
                    if (m_deferredResult == null && !mbwch.pjdok(result))
                    {
                        m_deferredResult = result;
                    }
                    return;
                }

                if (mbwch.xtdpo(result))
                {
                    if (state.iogar != null)
                    {
                        // Pending reading work is awaited before the handshake is reported
                        // complete, so completion is not signalled ahead of it.
                        await mmmph.rhxxp<int>(() => state.iogar).ConfigureAwait(false);
                    }

                    m_handshakeIsComplete.srkri.bwsdw((enxxq<TlsVersion>)result);
                    return;
                }

                Exception error = result.ohvti.bmcfw(new Tls13Exception(result.eoszc.mqypa<string>(alert => alert.dskxd(), () => s_HandshakeFailedDefaultExceptionText)));
                // When a deferred result also holds an error, both errors are reported together in
                // an AggregateException.
                if (m_deferredResult != null && m_deferredResult.ohvti.HasValue && !mbwch.pjdok(result))
                {
                    error = new AggregateException(error, m_deferredResult.ohvti.Value());
                }

                FinishHandshakeTask(error);
            }
            catch (Exception ex)
            {
                FinishHandshakeTask(ex);
            }
        }

        /// <summary>
        /// Finishes handshake task.
        /// </summary>
        /// <param name="exception">Exception to be used.</param>
        private void FinishHandshakeTask(Exception exception)
        {
            var completionSource = m_handshakeIsComplete.srkri;

            //qkcio was not called or the task was already finished.
            if (completionSource == null || completionSource.qqeqn.IsCompleted)
                return;

            if (exception != null)
                mvphh.blwsf("Handshake task completed - exception: ", exception);

            // Disposal cancels the task, not faults it, so awaiting code sees cancellation.
            if (exception is ObjectDisposedException)
            {
                m_handshakeIsComplete.srkri.sesds();
                return;
            }

            // Timeouts get their own text and the Timeout status, so callers can tell them apart
            // from protocol failures.
            var exceptionStatus = pgkzp.kwomh(exception)
                ? new lwldr(s_HandshakeTimeoutExceptionText, exception, NetworkSessionExceptionStatus.Timeout)
                : new lwldr(FormatHandshakeFailedExceptionText(exception), exception);

            m_handshakeIsComplete.srkri.wbgyt(exceptionStatus);
        }

        private static string FormatHandshakeFailedExceptionText(Exception exception)
        {
            if (exception != null)
                return vsbil.qxubk("{0}{1}", s_HandshakeFailedExceptionText, exception.Message);

            return s_HandshakeFailedDefaultExceptionText;
        }
    }
}
