/*
 * Parses an fdfkn body: two uint values, a nonce with a one-byte length, a ticket with a two-byte
 * length, and then extensions through mjjqz. Those extensions are checked against the allow list
 * for the header's type.
 */
namespace galnovex
{
	internal class pakge : pqxus<fdfkn>
	{
		public pakge(pidtv extensionMessagesRules, mdwyw bigEndianReaderPool) : base(extensionMessagesRules, bigEndianReaderPool)
		{
		}

		protected override fdfkn mupqu(teddo reader, dqgwr header)
		{
			uint lifetime = reader.upnce();
			uint ageAdd = reader.upnce();
			byte nonceLength = reader.pdokr();
			twqcv<byte> nonce = reader.ftmwo((int)nonceLength);
			ushort ticketLength = reader.iefhy();
			twqcv<byte> ticket = reader.ftmwo((int)ticketLength);
			vtijz extensions = this.mjjqz(reader, header);
			return new fdfkn(header, lifetime, ageAdd, nonce, ticket, extensions);
		}
	}
}
