/*
 * Parses a two-byte alert from the reader, refusing any eyniv other than 2, and takes the level
 * byte first, then the description byte.
 */
using Rebex.Net.Tls13.AlertProtocol;
using System;

namespace galnovex
{
	internal class mlkqg
	{
		public virtual ztsuh kmuzj(teddo bigEndianReader)
		{
			if (bigEndianReader == null)
			{
				throw new ArgumentNullException("bigEndianReader");
			}
			if (bigEndianReader.eyniv != 2)
			{
				throw new ntqwj("Unexpected alert size.");
			}
			byte level = bigEndianReader.pdokr();
			AlertDescription description = (AlertDescription)bigEndianReader.pdokr();
			return new ztsuh((nalwt)level, description, scpah.rqppc);
		}
	}
}
