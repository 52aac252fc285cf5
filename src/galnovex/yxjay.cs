/*
 * The receive step for handshake records (ceeol): it reads the handshake messages out of one
 * record, continuing a message left incomplete by the previous record, and hands back the
 * messages with the read state for the next record. ykywu picks the records it takes: whole
 * handshake records and failures.
 */
namespace galnovex {
	internal static class yxjay {
		/// <summary>
		/// Returns the per-record receive step. The function is built once and reuses the given
		/// deserializer and log on every call.
		/// </summary>
		public static System.Func<nfyxl, buvtq<ekxze>, evwxl, rwnod<buvtq<ekxze>, enxxq<ekxze>>> ceeol(tiyya deserializer, lmfev log) {
			yxjay.ReceiveClosure closure = new yxjay.ReceiveClosure() { deserializer = deserializer, log = log };
			if (closure.deserializer == null) {
				throw new System.ArgumentNullException("deserializer");
			}
			if (closure.log == null) {
				throw new System.ArgumentNullException("log");
			}
			return new System.Func<nfyxl, buvtq<ekxze>, evwxl, rwnod<buvtq<ekxze>, enxxq<ekxze>>>(closure.Receive);
		}
		public static bool ykywu(enxxq<nfyxl> result, evwxl context) {
			// The error branch always returns true, so any failed result passes. A successful
			// record passes only if it is of the expected kind and content type.
			return result.gdwex<bool>((yxjay.RecordPredicates.errorPredicate ?? (yxjay.RecordPredicates.errorPredicate = new dpcen<wahgh, bool>(yxjay.RecordPredicates.Instance.AcceptError))), (yxjay.RecordPredicates.recordPredicate ?? (yxjay.RecordPredicates.recordPredicate = new dpcen<nfyxl, bool>(yxjay.RecordPredicates.Instance.IsExpectedRecord))));
		}
		private static yxjay.ReadResult ReadMessages(tiyya deserializer, buvtq<ekxze> state, nfyxl record, evwxl context, lmfev log) {
			System.Collections.Generic.List<enxxq<ekxze>> messages = new System.Collections.Generic.List<enxxq<ekxze>>();
			buvtq<ekxze> current = state;
			// Leftover bytes from the previous record come first, so a message split across
			// records is parsed in order.
			twqcv<byte> data = CombineData(record, current);
			bool stop = false;
			bool received;
			do {
				rhmoy<dqgwr> partial = current.iuwbv;
				if (!partial.HasValue) {
					// Without a pending partial message, parsing starts fresh; otherwise the new
					// bytes continue the partial message.
					current = deserializer.dymcc(data);
				} else {
					current = deserializer.wsfmk(data, partial.Value());
				}
				received = false;
				rhmoy<ekxze> message = current.kjapi;
				if (message.HasValue) {
					ekxze value = message.Value();
					LogReceived(log, value);
					messages.Add((enxxq<ekxze>)value);
					rhmoy<wiwjy> last = value.GetRequestedProtocolVersion();
					stop = last.HasValue;
					// After a full message the partial-message slot is cleared, but the leftover
					// bytes are kept so the next pass starts from them.
					current = new buvtq<ekxze>(rhmoy<dqgwr>.tlfzp, current.izraf);
					received = true;
				}
				data = current.izraf;
			} while (received && (!data.uvgli && !stop));
			int count = messages.Count;
			// An empty read still yields one entry, so the caller always gets at least one result
			// per record.
			if (messages.Count == 0) {
				messages.Add((enxxq<ekxze>)(ekxze)vfqzz.niivx);
			} else if (count > 1) {
				// When one record holds several messages, the extra count beyond the first is
				// reported to the context.
				context.xmbxg.tzmlt(messages.Count - 1);
			}
			return new yxjay.ReadResult(messages, current);
		}
		private static void LogReceived(lmfev log, ekxze message) {
			// The message name is written at Debug level only when that level is enabled. The full
			// message is always handed to the Verbose call.
			if (oasry.bzpua(log, Rebex.LogLevel.Debug)) {
				oasry.jvivi(log, Rebex.LogLevel.Debug, "TLS", "HandshakeMessage:{0} was received.", message.pjhaq());
			}
			oasry.jvivi(log, Rebex.LogLevel.Verbose, "TLS", "Received {0}.", message);
		}
		private static twqcv<byte> CombineData(nfyxl record, buvtq<ekxze> state) {
			if (!state.izraf.uvgli) {
				return hhgja.zeujn<byte>(state.izraf, record.rxocg);
			}
			return record.rxocg;
		}
		private struct ReadResult {
			private System.Collections.Generic.IEnumerable<enxxq<ekxze>> messages;
			private buvtq<ekxze> state;
			public ReadResult(System.Collections.Generic.IEnumerable<enxxq<ekxze>> messages, buvtq<ekxze> state) {
				this = default(yxjay.ReadResult);
				Messages = messages;
				State = state;
			}
			public System.Collections.Generic.IEnumerable<enxxq<ekxze>> Messages {
				get {
					return messages;
				}
				private set {
					messages = value;
				}
			}
			public buvtq<ekxze> State {
				get {
					return state;
				}
				private set {
					state = value;
				}
			}
		}
		[System.Serializable]
		private sealed class RecordPredicates {
			public static dpcen<wahgh, bool> errorPredicate;
			public static dpcen<nfyxl, bool> recordPredicate;
			public static readonly yxjay.RecordPredicates Instance = new yxjay.RecordPredicates();
			public RecordPredicates() {
			}
			internal bool AcceptError(wahgh error) {
				return true;
			}
			internal bool IsExpectedRecord(nfyxl record) {
				return record.buovj == mvaww.rqqst && record.lyxka == idujr.nqlwy;
			}
		}
		private sealed class ReceiveClosure {
			public tiyya deserializer;
			public lmfev log;
			public ReceiveClosure() {
			}
			internal rwnod<buvtq<ekxze>, enxxq<ekxze>> Receive(nfyxl record, buvtq<ekxze> state, evwxl context) {
				yxjay.ReadResult read = yxjay.ReadMessages(deserializer, state, record, context, log);
				buvtq<ekxze> newState = read.State;
				// The record is signalled only when unread bytes are left over after parsing.
				if (!newState.izraf.uvgli) {
					record.pncgt();
				}
				return sycfb.mpclb<enxxq<ekxze>, buvtq<ekxze>>(newState, read.Messages);
			}
		}
	}
}
