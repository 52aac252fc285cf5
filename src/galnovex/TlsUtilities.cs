/*
 * Picks the version stamped on an outgoing record: xapra only when eydha.wrftd is true and
 * channelSettings.upeyt equals ectur.lqnch, otherwise sdien.
 */
namespace galnovex {
	internal static class TlsUtilities {
		public static wiwjy GetRecordVersion(this hriac sendDataRequest, wjzls channelSettings) {
			if (null == sendDataRequest) {
				throw new System.ArgumentNullException("sendDataRequest");
			}
			if (false == sendDataRequest.eydha.wrftd || ectur.lqnch != channelSettings.upeyt) {
				return wiwjy.sdien;
			}
			return wiwjy.xapra;
		}
	}
}
