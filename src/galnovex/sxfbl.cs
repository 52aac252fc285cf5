/*
 * Turns received record bytes into nfyxl records through the asgdi deserializer, passes each
 * successful record to the context's kzzou and logs it at Verbose level. The rngua state remembers
 * whether any decryption succeeded while context.gcxgx was set. Until that happens, failures that
 * mbwch.xbmqr matches are logged as skipped O-RTT data.
 */
namespace galnovex {
	internal static class sxfbl {
		public class rngua {
			private bool decryptionSucceeded;
			public rngua() {
				this.DecryptionSucceeded = false;
			}
			public bool DecryptionSucceeded {
				get {
					return this.decryptionSucceeded;
				}
				set {
					this.decryptionSucceeded = value;
				}
			}
		}
		public static System.Func<twqcv<byte>, rngua, evwxl, rwnod<rngua, enxxq<nfyxl>>> pvfuh(asgdi deserializer, lmfev log) {
			if ((null == deserializer)) {
				throw new System.ArgumentNullException("deserializer");
			}
			if ((null == log)) {
				throw new System.ArgumentNullException("log");
			}
			return (data, state, environment) => {
				// A null state on the first call starts with DecryptionSucceeded false.
				state = state ?? new rngua();
				// environment.xmbxg must be an lyncd, because its udiud and bbtkl are passed to
				// the deserializer.
				var context = environment.xmbxg as lyncd;
				enxxq<nfyxl> result = deserializer.fwymn(data, rhmoy<tmiuf>.tlfzp, context.udiud, context.bbtkl);
				if (result.htgty && context.gcxgx) {
					state.DecryptionSucceeded = true;
				}
				if (context.gcxgx && !state.DecryptionSucceeded && result.upylm && mbwch.xbmqr(result.spvvk)) {
					log.okazy(Rebex.LogLevel.Info, "TLS", "Error while decrypting data (skipping O-RTT data).");
				}
				if (result.htgty) {
					var record = result.oxhih;
					context.kzzou(record);
					if (oasry.bzpua(log, Rebex.LogLevel.Verbose)) {
						sxfbl.LogReceivedRecord(log, record);
					}
				}
				return sycfb.rkstu<enxxq<nfyxl>, rngua>(state, result);
			};
		}
		private static void LogReceivedRecord(lmfev log, nfyxl record) {
			const string format = "Received TLS packet ({0}):";
			var contentTypeName = ryxku.vukef(record.lyxka);
			var message = vsbil.yaxws(format, contentTypeName);
			oasry.gecus(log, Rebex.LogLevel.Verbose, "TLS", message, record.rxocg);
		}
	}
}
