/*
 * Reads a one-byte body, casts it to fvsgx, and builds an mzzbc with the given header.
 */
namespace galnovex
{
	internal class cdhwn : pqxus<mzzbc>
	{
		public cdhwn(pidtv extensionMessagesRules, mdwyw bigEndianReaderPool) : base(extensionMessagesRules, bigEndianReaderPool)
		{
		}

		protected override mzzbc mupqu(teddo reader, dqgwr header)
		{
			fvsgx requestUpdate = (fvsgx)reader.pdokr();
			return new mzzbc(header, requestUpdate);
		}
	}
}
