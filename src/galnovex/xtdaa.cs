/*
 * Provides a single shared shwau for saved sessions. crrgf runs TlsSession.zbrtc, then looks the
 * session up with uucvk from the value gfgmg derives from data. heofh stores a session under that
 * same derived value through ntrxb.
 */
using Rebex.Net;

namespace galnovex
{
	internal class xtdaa : shwau
	{
		private static readonly shwau instance = new xtdaa();

		public static shwau rppgt
		{
			get
			{
				return instance;
			}
		}

		private xtdaa()
		{
		}

		public TlsSession crrgf(byte[] data)
		{
			TlsSession.zbrtc();
			return TlsSession.uucvk(TlsSession.gfgmg(data));
		}

		public void heofh(byte[] data, TlsSession session)
		{
			TlsSession.ntrxb(TlsSession.gfgmg(data), session);
		}
	}
}
