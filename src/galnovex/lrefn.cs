/*
 * Builds an abpwo whose payload is the whole body: exactly header.rbqmt bytes read from the
 * reader.
 */
namespace galnovex
{
	internal class lrefn : pqxus<abpwo>
	{
		public lrefn(pidtv extensionMessagesRules, mdwyw bigEndianReaderPool) : base(extensionMessagesRules, bigEndianReaderPool)
		{
		}

		protected override abpwo mupqu(teddo reader, dqgwr header)
		{
			twqcv<byte> payload = reader.ftmwo((int)header.rbqmt);
			return new abpwo(header, payload);
		}
	}
}
