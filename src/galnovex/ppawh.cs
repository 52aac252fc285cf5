namespace galnovex
{
	internal class ppawh : pqxus<npdwn>
	{
		public ppawh(pidtv extensionMessagesRules, mdwyw bigEndianReaderPool) : base(extensionMessagesRules, bigEndianReaderPool)
		{
		}

		protected override npdwn mupqu(teddo reader, dqgwr header)
		{
			wiwjy version = (wiwjy)reader.iefhy();
			// The fixed 32-byte value follows the 2-byte version.
			byte[] random = reader.lwyaf(32);
			byte sessionIdLength = reader.pdokr();
			twqcv<byte> sessionId = reader.ftmwo((int)sessionIdLength);
			ushort cipherSuite = reader.iefhy();
			byte compressionMethod = reader.pdokr();
			vtijz extensions = this.mjjqz(reader, header);
			npdwn message = new npdwn(header, version, (twqcv<byte>)random, sessionId, compressionMethod, cipherSuite, extensions);
			// Only when GetRequestedProtocolVersion reports no value are the extensions checked against the allow list,
			// since mjjqz skipped that check for this type.
			if (!message.GetRequestedProtocolVersion().HasValue)
			{
				foreach (qiird extension in message.zuafg)
				{
					gnrok extensionType = extension.mgmcj;
					if (!base.abrcx.atgmz(header, extensionType))
					{
						throw new rhhcr(vsbil.yaxws(cawcj, extensionType));
					}
				}
			}
			return message;
		}
	}
}
