/*
 * Implements nlhgh by approving everything: each of the three checks returns true whatever
 * arguments it receives.
 */
namespace galnovex
{
	internal class dbgen : nlhgh
	{
		public bool ckdsg(zfcqq first, zfcqq second, zutnx handshakeType)
		{
			return true;
		}

		public bool legny(jsmof first, jsmof second, zutnx handshakeType)
		{
			return true;
		}

		public bool xlpug(jsmof first, jsmof second, ekxze context)
		{
			return true;
		}
	}
}
