/*
 * Represents an extension of a type it cannot process: the base keeps the type and raw bytes, but
 * computing its length or writing it throws NotImplementedException, with a message formatted from
 * mgmcj.
 */
using System;
namespace galnovex
{
	internal class ipxkm : qiird
	{
		private const string unknownExtensionMessage = "Could not process unknown extension {0}.";

		public ipxkm(gnrok extensionType, twqcv<byte> rawData, zutnx handshakeType)
			: base(extensionType, rawData, handshakeType)
		{
		}

		protected override void xtjod(ddacc writer)
		{
			throw new NotImplementedException(vsbil.yaxws(unknownExtensionMessage, mgmcj));
		}

		protected override ushort gbbze()
		{
			throw new NotImplementedException(vsbil.yaxws(unknownExtensionMessage, mgmcj));
		}
	}
}
