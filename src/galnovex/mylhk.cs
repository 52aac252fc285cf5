/*
 * Reads a jlsbz written by CertificateMessageSerializer: a request context, then a bounded list of
 * entries, each holding data and extensions. A running position adds up the bytes each entry
 * claims. It throws ntqwj as soon as that total passes the list length.
 */
namespace galnovex
{
	internal class mylhk : pqxus<jlsbz>
	{
		private const string InvalidEntryLengthMessage = "Deserializer - invalid length of the certificate entry.";

		public mylhk(pidtv parent, mdwyw helper)
			: base(parent, helper)
		{
		}

		protected override jlsbz mupqu(teddo reader, dqgwr context)
		{
			byte contextLength = reader.pdokr();
			twqcv<byte> requestContext = reader.ftmwo(contextLength);
			int listLength = (int)vjijm.ehduy(reader);
			int position = 0;
			bxvus<rnyyq, pwoes<rnyyq>> entries = dvpkv.viiwn<rnyyq>(8);
			// For example, listLength 10 with one entry of 5 data bytes and no extensions moves
			// position to 3, then 8, then 10, and the loop ends.
			while (position < listLength)
			{
				position += 3;
				if (position > listLength)
				{
					throw new ntqwj(InvalidEntryLengthMessage);
				}
				hmjek dataLength = vjijm.ehduy(reader);
				position += (int)dataLength;
				if (position > listLength)
				{
					throw new ntqwj(InvalidEntryLengthMessage);
				}
				twqcv<byte> certificateData = reader.ftmwo((int)dataLength);
				position += 2;
				ushort extensionsLength = reader.iefhy();
				position += extensionsLength;
				if (position > listLength)
				{
					throw new ntqwj(InvalidEntryLengthMessage);
				}
				// Steps the reader back over the two length bytes just read, so mjjqz starts at
				// the extensions' own length prefix.
				reader.aqqzp -= 2;
				vtijz extensions = mjjqz(reader, context);
				rnyyq entry = new rnyyq(igipt.tttge, twqcv<byte>.nmkwy, certificateData, extensions);
				entries.nfvgm(entry);
			}
			rnyyq[] entryArray = htqxy.bqmgj ? entries.azwms() : entries.icbdu();
			return new jlsbz(context, requestContext, (twqcv<rnyyq>)entryArray);
		}
	}
}
