/*
 * Builds the send step: it serializes an outgoing hriac request with the record version from
 * GetRecordVersion, stores the serialized tlwwo back on the request through errpu, and logs the
 * record at Verbose level.
 */
namespace galnovex {
	internal static class tofnp {
		public static dpcen<hriac, enxxq<hriac>> qcxpw(oxssu recordSerializer, wjzls channelSettings, lmfev log) {
			if ((null == recordSerializer)) {
				throw new System.ArgumentNullException("recordSerializer");
			}
			if ((null == channelSettings)) {
				throw new System.ArgumentNullException("channelSettings");
			}
			if ((null == log)) {
				throw new System.ArgumentNullException("log");
			}
			// The finally block calls request.nxatl after logging and serializing, whether
			// serialization succeeds, fails or throws.
			return request => {
				try {
					tofnp.LogSentRecord(log, request);
					wiwjy version = TlsUtilities.GetRecordVersion(request, channelSettings);
					return weexc.ynenz<xolgv, hriac>(recordSerializer.oclrb(request.izgkn, request.xuroj, version, request.yvcka, request.ghdlh), serialized => request.errpu(serialized.tlwwo));
				} finally {
					request.nxatl();
				}
			};
		}
		/// <summary>
		/// Logs nothing unless Verbose is enabled. Alert and handshake payloads also get a one-line
		/// summary when gcggm yields the expected type, while other content types get only the raw
		/// izgkn bytes.
		/// </summary>
		private static void LogSentRecord(lmfev log, hriac request) {
			if (false == oasry.bzpua(log, Rebex.LogLevel.Verbose)) {
				return;
			}
			const string format = "Sending TLS packet ({0}):";
			var contentTypeName = ryxku.vukef(request.xuroj);
			var message = vsbil.yaxws(format, contentTypeName);
			oasry.gecus(log, Rebex.LogLevel.Verbose, "TLS", message, request.izgkn);
			idujr contentType = request.xuroj;
			rhmoy<object> payload;
			switch (contentType) {
			case idujr.raham:
				payload = request.gcggm;
				ztsuh alert = payload.bmcfw(null) as ztsuh;
				if ((null != alert)) {
					oasry.jvivi(log, Rebex.LogLevel.Verbose, "TLS", "Sending {0}.", alert);
				}
				return;
			case idujr.nqlwy:
				payload = request.gcggm;
				qcgpq handshake = payload.bmcfw(null) as qcgpq;
				if ((null != handshake)) {
					oasry.jvivi(log, Rebex.LogLevel.Verbose, "TLS", "Sending {0}.", handshake.urznc.ToString());
				}
				return;
			}
		}
	}
}
