/*
 * Reads the extensions block of a legacy (TLS 1.2) ClientHello as TLS 1.3 extension objects.
 */
using System.Collections.Generic;

namespace galnovex
{
	internal static class sxmje
	{
		/// <summary>
		/// Each block is a two-byte type, a two-byte length and the value; a hello without
		/// extensions gives none.
		/// </summary>
		public static IEnumerable<qiird> hlbyl(ClientHelloMessage clientHello)
		{
			byte[] block = clientHello.hbbnp;
			List<qiird> extensions = new List<qiird>();
			if (block == null)
			{
				return extensions;
			}
			int i = 0;
			while (i + 4 <= block.Length)
			{
				gnrok type = (gnrok)((block[i] << 8) | block[i + 1]);
				int length = (block[i + 2] << 8) | block[i + 3];
				if (i + 4 + length > block.Length)
				{
					throw new lwldr("The ClientHello extensions block is malformed.");
				}
				extensions.Add(qiird.ywapw(type, new twqcv<byte>(block, i + 4, length), zutnx.qdqfo));
				i += 4 + length;
			}
			return extensions;
		}
	}
}
