namespace galnovex {
    internal static class lsbku {
        public const string amlga = "Handshake transition is not allowed: Initial state {0} - target state {1} - message {2}.";
        /// <returns>
        /// Returns a function that evaluates new handshake state based on incoming handshake message. 
        /// The function has two parameters which represent handshake message and previous state.
        /// If second parameter is unset, function begins with <paramref name="initialState"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="initialState"/> or <paramref name="handshakeStateMachineDescriptor"/> is set to <see langword="null"/></exception>
        /// <exception cref="System.ArgumentException"><paramref name="initialState"/> is not valid</exception>
        public static System.Func<ekxze, jsmof, rwnod<jsmof, enxxq<lygyn>>> jtisn(jsmof initialState, aegoi stateMachines, nlhgh handshakeStateMachineDescriptor) {
            lsbku.TransitionClosure closure = new lsbku.TransitionClosure() { initialState = initialState, stateMachines = stateMachines, descriptor = handshakeStateMachineDescriptor };
            if (closure.initialState == null) {
                throw new System.ArgumentNullException("initialState");
            }
            if (closure.descriptor == null) {
                throw new System.ArgumentNullException("handshakeStateMachineDescriptor");
            }
            // The initial state is checked up front, so a bad start fails when the function is
            // built rather than on the first message.
            enxxq<lygyn> validation = closure.initialState.dpuoq(yclbn.gfxmt);
            if (validation.upylm) {
                throw new System.ArgumentException(validation.spvvk.tvmav, "initialState");
            }
            return new System.Func<ekxze, jsmof, rwnod<jsmof, enxxq<lygyn>>>(closure.Evaluate);
        }
        private static jsmof EnterErrorState(wahgh error, aegoi stateMachines, jsmof state) {
            // Entering an error state is idempotent. If the state is already one of the two error
            // states, it is returned unchanged.
            if (state.vahxv != zfcqq.mridd && state.vahxv != zfcqq.rwrpu) {
                // Which of the two error states is chosen depends on the state's role.
                jsmof errorState = state.bivqk == ectur.lqnch ? stateMachines.vpnpt(state, zfcqq.mridd) : stateMachines.vpnpt(state, zfcqq.rwrpu);
                errorState.dpuoq(new yclbn((rhmoy<lygyn>)new lygyn(errorState)));
                return errorState;
            }
            return state;
        }
        public static bool tmjup(enxxq<ekxze> result, evwxl context) {
            return result.gdwex<bool>((lsbku.MessagePredicates.errorPredicate ?? (lsbku.MessagePredicates.errorPredicate = new dpcen<wahgh, bool>(lsbku.MessagePredicates.Instance.AcceptError))), (lsbku.MessagePredicates.messagePredicate ?? (lsbku.MessagePredicates.messagePredicate = new dpcen<ekxze, bool>(lsbku.MessagePredicates.Instance.IsRelevantMessage))));
        }
        private static enxxq<lygyn> TransitionNotAllowed(jsmof from, jsmof to, ekxze message) {
            return weexc.xpkin<lygyn>(wahgh.ykhtn((rhmoy<System.Exception>)(System.Exception)new lwldr(vsbil.necsc(amlga, (object)from.vahxv, (object)to.vahxv, message.pjhaq()))));
        }
        private static readonly enxxq<lygyn> InitialResult = new enxxq<lygyn>(wahgh.ykhtn(rhmoy<System.Exception>.tlfzp));
        [System.Serializable]
        private sealed class MessagePredicates {
            public static dpcen<wahgh, bool> errorPredicate;
            public static dpcen<ekxze, bool> messagePredicate;
            public static readonly lsbku.MessagePredicates Instance = new lsbku.MessagePredicates();
            public MessagePredicates() {
            }
            internal bool AcceptError(wahgh error) {
                return true;
            }
            internal bool IsRelevantMessage(ekxze message) {
                // Every message passes except those of the one excluded kind.
                return !(message.onaag.zatrk == zutnx.ietef);
            }
        }
        private sealed class TransitionClosure {
            public jsmof initialState;
            public aegoi stateMachines;
            public nlhgh descriptor;
            public TransitionClosure() {
            }
            internal rwnod<jsmof, enxxq<lygyn>> Evaluate(ekxze message, jsmof previousState) {
                // A null previous state means this is the first message, so evaluation starts from
                // the initial state.
                jsmof state = previousState ?? initialState;
                rhmoy<ekxze> pending = (rhmoy<ekxze>) message;
                enxxq<lygyn> result = lsbku.InitialResult;
                // A message can lead to another pending message, either a state-flow message or a
                // queued item. The loop keeps going while one is pending and the last result
                // succeeded.
                do {
                    ekxze current = pending.ybkkv();
                    result = current.kaonc(state);
                    if (result.upylm) {
                        state = lsbku.EnterErrorState(result.spvvk, stateMachines, state);
                    }
                    else {
                        lygyn flow = result.oxhih;
                        jsmof target = flow.qjdqw;
                        // The descriptor must allow the move from the current state to the target
                        // for this message. Otherwise the error state is entered from the target
                        // state, not from the current one.
                        if (!descriptor.xlpug(state, target, current)) {
                            result = lsbku.TransitionNotAllowed(state, target, current);
                            state = lsbku.EnterErrorState(result.spvvk, stateMachines, target);
                        }
                        else if (!target.Equals((object)state)) {
                            pending = (rhmoy<ekxze>)(ekxze)new yclbn((rhmoy<lygyn>)flow);
                            state = target;
                        }
                        else {
                            ajaat<qcgpq> items = flow.uvdjc;
                            // If the state stays the same, the first queued item is processed next
                            // when it holds a message. Otherwise the loop ends.
                            if (items.nlrkw && items.mqczr.urznc.uhhwf) {
                                pending = (rhmoy<ekxze>)items.mqczr.urznc;
                                state = target;
                            }
                            else {
                                pending = rhmoy<ekxze>.tlfzp;
                                state = target;
                            }
                        }
                    }
                } while (pending.hwmbj && result.htgty);
                return sycfb.rkstu<enxxq<lygyn>, jsmof>(state, result);
            }
        }
    }
}
namespace galnovex {
    /// <summary>
    /// Auxiliary methods.
    /// </summary>
    internal static class rrxva {
        /// <returns>
        /// A function that sends over handshake state flow to <paramref name="dataFlowChannel"/>.
        /// </returns>
        public static System.Func<lygyn, rrxva.qdacc, rwnod<rrxva.qdacc, enxxq<lygyn>>> yfvgp(qinkx dataFlowChannel) {
            rrxva.SendClosure closure = new rrxva.SendClosure() { channel = dataFlowChannel };
            if (closure.channel == null) {
                throw new System.ArgumentNullException("dataFlowChannel");
            }
            return new System.Func<lygyn, rrxva.qdacc, rwnod<rrxva.qdacc, enxxq<lygyn>>>(closure.Send);
        }
        private static void SendChangeCipherSpec(qinkx channel, rrxva.qdacc state) {
            if (!state.rxryi()) {
                return;
            }
            System.Threading.Tasks.Task<int> sendTask = channel.uclmn(new ckebz((System.ArraySegment<byte>) ebnoe.tkvcr.niymg, idujr.ChangeCipherSpec), rhmoy<vnjnr>.tlfzp, rhmoy<vnjnr>.tlfzp);
            state.swxeu.Add((System.Threading.Tasks.Task)sendTask);
            state.xwdoo = true;
        }
        private static bool DiffersFrom(rhmoy<vnjnr> value, rhmoy<vnjnr> other) {
            return !value.oxkjp(other);
        }
        private static bool IsLast(int count, int index) {
            return index == count - 1;
        }
        public class qdacc {
            private const int InitialTaskCapacity = 8;
            private rhmoy<vnjnr> lastKey;
            private bool anySent;
            private bool changeCipherSpecSent;
            private System.Collections.Generic.List<System.Threading.Tasks.Task> tasks;
            public qdacc() {
                lznfl = false;
                exrfk = rhmoy<vnjnr>.tlfzp;
                xwdoo = false;
                swxeu = new System.Collections.Generic.List<System.Threading.Tasks.Task>(8);
            }
            public rhmoy<vnjnr> exrfk {
                get {
                    return lastKey;
                }
                set {
                    lastKey = value;
                }
            }
            public bool lznfl {
                get {
                    return anySent;
                }
                set {
                    anySent = value;
                }
            }
            public bool xwdoo {
                get {
                    return changeCipherSpecSent;
                }
                set {
                    changeCipherSpecSent = value;
                }
            }
            /// <summary>
            /// Ready for the cipher-switch signal only when some handshake data has already been
            /// sent and the signal has not yet gone out.
            /// </summary>
            public bool rxryi() {
                return !xwdoo && lznfl;
            }
            public System.Collections.Generic.List<System.Threading.Tasks.Task> swxeu {
                get {
                    return tasks;
                }
                set {
                    tasks = value;
                }
            }
        }
        private sealed class SendClosure {
            public qinkx channel;
            public SendClosure() {
            }
            /// <summary>
            /// A null previous state starts a fresh send state. The task list is cleared on each
            /// call, so it only holds the tasks from this flow.
            /// </summary>
            internal rwnod<rrxva.qdacc, enxxq<lygyn>> Send(lygyn flow, rrxva.qdacc previousState) {
                rrxva.qdacc created = previousState;
                if (previousState == null) {
                    created = new rrxva.qdacc();
                }
                rrxva.qdacc state = created;
                state.swxeu.Clear();
                // A key change is applied on the last message sent. If nothing was sent, it is
                // applied separately after the loop.
                bool keyChanged = rrxva.DiffersFrom(flow.jcalu, state.exrfk);
                ajaat<qcgpq> items = flow.uvdjc;
                int count = items.jusok;
                int index = 0;
                for (; index < count; index = index + 1) {
                    items = flow.uvdjc;
                    qcgpq item = items[index];
                    // Items with an empty message are skipped and send nothing.
                    if (!item.urznc.uhhwf) {
                        rhmoy<vnjnr> itemKey = item.brqny;
                        item.bqybn();
                        ekxze message = item.urznc;
                        bool last = rrxva.IsLast(count, index);
                        rhmoy<vnjnr> nextKey;
                        // Only the last item carries the new key. Every earlier item passes an
                        // unset key.
                        if (!(last & keyChanged)) {
                            nextKey = rhmoy<vnjnr>.tlfzp;
                        }
                        else {
                            nextKey = flow.jcalu;
                        }
                        rhmoy<vnjnr> sendKey = nextKey;
                        // This must run before the handshake message is sent. The cipher-switch
                        // signal goes out once, and only after at least one handshake message has
                        // been sent.
                        rrxva.SendChangeCipherSpec(channel, state);
                        // The last argument is true only for the first handshake message sent
                        // through this state.
                        System.Threading.Tasks.Task<int> sendTask = channel.uclmn(new ckebz(message.odkjo, idujr.Handshake, (rhmoy<object>)(object)item, !state.lznfl), itemKey, sendKey);
                        state.swxeu.Add((System.Threading.Tasks.Task)sendTask);
                        state.lznfl = true;
                        if (last) {
                            // Once the last message has carried the key, the separate key switch
                            // after the loop is not needed.
                            keyChanged = false;
                        }
                    }
                }
                if (keyChanged) {
                    System.Threading.Tasks.Task keyTask = channel.jhjfy(flow.jcalu);
                    state.swxeu.Add(keyTask);
                }
                // The current key is stored, so the next flow only switches keys when the key
                // really changes.
                state.exrfk = flow.jcalu;
                return sycfb.rkstu<enxxq<lygyn>, rrxva.qdacc>(state, weexc.jelqm<lygyn>(flow));
            }
        }
    }
}
namespace galnovex {
    /// <summary>
    /// Auxiliary methods.
    /// </summary>
    internal static class wsrrv {
        /// <returns>
        /// A function that responses to failed handshake or serializes alert and sends it over to <paramref name="mainChannel"/>.
        /// </returns>
        public static System.Func<enxxq<TRight>, njvcl, evwxl, System.Threading.Tasks.Task<rwnod<njvcl, enxxq<TRight>>>> yrxmk<TRight>(qinkx mainChannel, System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler, tbtsy alertSerializer, lmfev log) {
            wsrrv.AlertClosure<TRight> closure = new wsrrv.AlertClosure<TRight>() { log = log, alertSerializer = alertSerializer, mainChannel = mainChannel };
            if (closure.mainChannel == null) {
                throw new System.ArgumentNullException("mainChannel");
            }
            if (closure.alertSerializer == null) {
                throw new System.ArgumentNullException("alertSerializer");
            }
            if (closure.log == null) {
                throw new System.ArgumentNullException("log");
            }
            // When no error handler is given, a shared handler that does nothing is used, so later
            // calls never need a null check.
            System.Func<wahgh, evwxl, System.Threading.Tasks.Task> handler = errorHandler ?? wsrrv.NoOpHandler<TRight>.cachedHandler ?? (wsrrv.NoOpHandler<TRight>.cachedHandler = new System.Func<wahgh, evwxl, System.Threading.Tasks.Task>(wsrrv.NoOpHandler<TRight>.Instance.Ignore));
            closure.errorHandler = mmmph.dipdb<wahgh, evwxl>(handler);
            return new System.Func<enxxq<TRight>, njvcl, evwxl, System.Threading.Tasks.Task<rwnod<njvcl, enxxq<TRight>>>>(closure.HandleAsync);
        }
        private static void LogError(lmfev log, wahgh error) {
            if (!oasry.bzpua(log, Rebex.LogLevel.Error) || mbwch.jmgyn(error)) {
                return;
            }
            if (!string.IsNullOrEmpty(error.tvmav)) {
                oasry.jvivi(log, Rebex.LogLevel.Error, "TLS", "An error occurred: {0}", error.tvmav);
            }
            // When the first error detail exists, logging stops there and the second detail is not
            // written.
            if (error.ohvti.hwmbj) {
                oasry.jvivi(log, Rebex.LogLevel.Error, "TLS", "An error occurred: {0}", error.ohvti.ybkkv());
                return;
            }
            if (error.eoszc.hwmbj) {
                oasry.jvivi(log, Rebex.LogLevel.Error, "TLS", "An error occurred: {0}.", error.eoszc.ybkkv());
            }
        }
        private static void SendAlert(twqcv<byte> data, ztsuh alert, qinkx channel, bool close, System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler) {
            wsrrv.SendContinuation continuation = new wsrrv.SendContinuation();
            continuation.errorHandler = errorHandler;
            chceu.bulpk<int, System.Threading.Tasks.Task>(channel.jlniv(new ckebz(data, idujr.Alert, (rhmoy<object>)(object)alert), rhmoy<vnjnr>.tlfzp, rhmoy<vnjnr>.tlfzp, close), new System.Func<System.Threading.Tasks.Task<int>, System.Threading.Tasks.Task>(continuation.OnSendCompletedAsync));
        }
        private static twqcv<byte> SerializeAlert(ztsuh alert, tbtsy serializer) {
            using (ddacc writer = rfrkf.ayhmb.zvdwn()) {
                serializer.wnsjb(alert, writer);
                return writer.vgtka();
            }
        }
        [System.Serializable]
        private sealed class NoOpHandler<T0> {
            public static System.Func<wahgh, evwxl, System.Threading.Tasks.Task> cachedHandler;
            public static readonly wsrrv.NoOpHandler<T0> Instance = new wsrrv.NoOpHandler<T0>();
            public NoOpHandler() {
            }
            internal System.Threading.Tasks.Task Ignore(wahgh error, evwxl context) {
                return gxrzd.kpzqg;
            }
        }
        private sealed class AlertClosure<T0> {
            public lmfev log;
            public tbtsy alertSerializer;
            public qinkx mainChannel;
            public System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler;
            public AlertClosure() {
            }
            internal async System.Threading.Tasks.Task<rwnod<njvcl, enxxq<T0>>> HandleAsync(enxxq<T0> result, njvcl state, evwxl context) {
                System.Exception failure = null;
                try {
                    // Successful results pass through unchanged. Only failures that pass both
                    // error checks are logged and may lead to an alert.
                    if (result.htgty) {
                        return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
                    }
                    wahgh error = result.spvvk;
                    if (!mbwch.eyrym(error) || !error.kftcb()) {
                        return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
                    }
                    wsrrv.LogError(log, error);
                    // Some errors are logged but no alert is sent to the peer.
                    if (mbwch.zvkkj(error)) {
                        return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
                    }
                    ztsuh alert = mbwch.tdygf(error);
                    // Whether the channel closes after the alert depends on the error. Logging is
                    // skipped for the same kind of error.
                    bool close = mbwch.jmgyn(error);
                    // The alert is started and not awaited here. A failed send is reported later
                    // through the continuation.
                    wsrrv.SendAlert(wsrrv.SerializeAlert(alert, alertSerializer), alert, mainChannel, close, errorHandler);
                    await errorHandler.Invoke(error, context).ConfigureAwait(false);
                }
                catch (System.Exception ex) {
                    mvphh.cgqfx(ex);
                    failure = ex;
                }
                if (failure != null) {
                    await errorHandler.Invoke((wahgh) failure, context).ConfigureAwait(false);
                }
                return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
            }
        }
        private sealed class SendContinuation {
            public System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler;
            public SendContinuation() {
            }
            internal async System.Threading.Tasks.Task OnSendCompletedAsync(System.Threading.Tasks.Task<int> sendTask) {
                // Only a faulted send is reported. A completed or cancelled send is ignored.
                if (!sendTask.IsFaulted) {
                    return;
                }
                mvphh.cgqfx(sendTask.Exception);
                await errorHandler.Invoke((wahgh) (System.Exception) sendTask.Exception, (evwxl) uupjv.zshma).ConfigureAwait(false);
            }
        }
    }
}
