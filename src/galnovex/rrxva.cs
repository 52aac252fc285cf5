/*
 * Flight send step (yfvgp) with its state qdacc: sends the handshake state flow over the channel,
 * with a ChangeCipherSpec record when one is due, and keeps the pending send tasks.
 */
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
            System.Threading.Tasks.Task<int> sendTask = channel.uclmn(new ckebz((System.ArraySegment<byte>) ebnoe.tkvcr.niymg, idujr.jumfq), rhmoy<vnjnr>.tlfzp, rhmoy<vnjnr>.tlfzp);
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
                    if (!item.urznc.IsPseudoMessage) {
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
                        System.Threading.Tasks.Task<int> sendTask = channel.uclmn(new ckebz(message.odkjo, idujr.nqlwy, new rhmoy<object>(item), !state.lznfl), itemKey, sendKey);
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
