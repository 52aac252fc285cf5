/*
 * Validates each received record in a fixed order: application data first, then ChangeCipherSpec,
 * then handshake interleaving. ncxru returns a step whose state is the last record seen, and that
 * record feeds the interleaving check for the next one. An incoming error is passed on unchanged,
 * and the previous state is kept. ShouldStop ends processing on any error or when a record's buovj
 * equals mvaww.rqqst.
 */
namespace galnovex {
	internal static class xipgw {
		public const string ChangeCipherSpecNotAllowedMessage = "ChangeCipherSpec record is not allowed.";
		public const string HandshakeInterleavedMessage = "Handshake messages must not be interleaved with other record types.";
		public const string ApplicationDataNotAllowedMessage = "Application data record is not allowed." + "Reason: Handshake is not completed or/and application data are not protected.";
		private static readonly System.Func<nfyxl, System.Func<System.Threading.Tasks.Task>, enxxq<nfyxl>> ApplicationDataCheck = new System.Func<nfyxl, System.Func<System.Threading.Tasks.Task>, enxxq<nfyxl>>(CheckApplicationData);
		private static readonly System.Func<nfyxl, System.Func<System.Threading.Tasks.Task>, enxxq<nfyxl>> ChangeCipherSpecCheck = new System.Func<nfyxl, System.Func<System.Threading.Tasks.Task>, enxxq<nfyxl>>(CheckChangeCipherSpec);
		private static readonly System.Func<nfyxl, nfyxl, enxxq<nfyxl>> InterleavingCheck = new System.Func<nfyxl, nfyxl, enxxq<nfyxl>>(CheckInterleaving);
		public static System.Func<enxxq<nfyxl>, nfyxl, evwxl, rwnod<nfyxl, enxxq<nfyxl>>> ncxru(System.Func<System.Threading.Tasks.Task> handshakeTaskFunc) {
			if ((null == handshakeTaskFunc)) {
				throw new System.ArgumentNullException("handshakeTaskFunc");
			}
			return (result, previous, environment) => {
				if (result.upylm) {
					return sycfb.rkstu<enxxq<nfyxl>, nfyxl>(previous, result);
				}
				// The application-data and ChangeCipherSpec checks get handshakeTaskFunc as their
				// second argument, the interleaving check gets the previous record, and
				// weexc.ybpap joins the three checks.
				enxxq<nfyxl> validated = weexc.ybpap<nfyxl, nfyxl, nfyxl>(weexc.ybpap<nfyxl, System.Func<System.Threading.Tasks.Task>, nfyxl>(xipgw.ApplicationDataCheck.Invoke(result.oxhih, handshakeTaskFunc), xipgw.ChangeCipherSpecCheck, handshakeTaskFunc), xipgw.InterleavingCheck, previous);
				// The state becomes the current record even when validation has failed.
				return sycfb.rkstu<enxxq<nfyxl>, nfyxl>(result.oxhih, validated);
			};
		}
		/// <summary>
		/// A ChangeCipherSpec record (jumfq) is rejected once the handshake task has completed or
		/// when myifu is true; myifu must have a value for such records.
		/// </summary>
		private static enxxq<nfyxl> CheckChangeCipherSpec(nfyxl record, System.Func<System.Threading.Tasks.Task> handshakeTaskFunc) {
			System.Threading.Tasks.Task handshakeTask = handshakeTaskFunc.Invoke();
			if (record.lyxka == idujr.jumfq) {
				if (record.myifu.Value || handshakeTask.IsCompleted) {
					return wahgh.kykcu("RecordValidatorNode/changeCipherSpecDataAllowed - " + xipgw.ChangeCipherSpecNotAllowedMessage);
				}
			}
			return record;
		}
		public static bool ShouldStop(enxxq<nfyxl> result, evwxl environment) {
			return result.gdwex<bool>(error => true, record => record.buovj == mvaww.rqqst);
		}
		/// <summary>
		/// After a record with vzrkq set, only nqlwy records may follow; a null previous record, as
		/// on the first record, passes.
		/// </summary>
		private static enxxq<nfyxl> CheckInterleaving(nfyxl record, nfyxl previous) {
			if ((null != previous) && previous.vzrkq && record.lyxka != idujr.nqlwy) {
				return wahgh.kykcu("RecordValidatorNode/isNotHandshakeRecordInterleavedWithOtherProtocolRecord - " + xipgw.HandshakeInterleavedMessage);
			}
			return record;
		}
		/// <summary>
		/// An application data record (ckfrg) passes only when the handshake task has completed and
		/// myifu is true; other record types pass unchanged.
		/// </summary>
		private static enxxq<nfyxl> CheckApplicationData(nfyxl record, System.Func<System.Threading.Tasks.Task> handshakeTaskFunc) {
			System.Threading.Tasks.Task handshakeTask = handshakeTaskFunc.Invoke();
			if (record.lyxka == idujr.ckfrg) {
				if (!handshakeTask.IsCompleted || !record.myifu.Value) {
					return wahgh.kykcu("RecordValidatorNode/propagationOfTheAppDataAllowed  - " + xipgw.ApplicationDataNotAllowedMessage);
				}
			}
			return record;
		}
	}
}
