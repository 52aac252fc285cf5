/*
 * Handshake state step (jtisn): the next connection state for each incoming handshake message,
 * checked against the allowed transitions.
 */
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
            enxxq<lygyn> validation = closure.initialState.HandleEntryNewStatePseudoMessage(yclbn.gfxmt);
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
                errorState.HandleEntryNewStatePseudoMessage(new yclbn((rhmoy<lygyn>)new lygyn(errorState)));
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
                    ekxze current = pending.Value();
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
                            if (items.nlrkw && items.mqczr.urznc.IsPseudoMessage) {
                                pending = (rhmoy<ekxze>)items.mqczr.urznc;
                                state = target;
                            }
                            else {
                                pending = rhmoy<ekxze>.tlfzp;
                                state = target;
                            }
                        }
                    }
                } while (pending.HasValue && result.htgty);
                return sycfb.rkstu<enxxq<lygyn>, jsmof>(state, result);
            }
        }
    }
}
