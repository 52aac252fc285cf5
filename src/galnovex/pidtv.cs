/*
 * Answers whether an extension type may appear in a given message type, using a static table built
 * once by the static constructor. Any value that is not a defined member of gnrok is always
 * accepted. A defined type passes only if it is listed for that message type, so a message type
 * mapped to an empty list accepts only undefined values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace galnovex
{
	internal class pidtv
	{
		public bool dtdzu(zutnx messageType, gnrok extensionType)
		{
			// The undefined check runs first and short-circuits. Otherwise, a message type missing
			// from the table makes the indexer throw KeyNotFoundException. For example, (gnrok)18
			// passes for mitwd, while a defined (gnrok)13 fails for it.
			return pidtv.IsUnknownExtension(extensionType) || pidtv.allowedExtensions[messageType].Contains(extensionType);
		}

		private static bool IsUnknownExtension(gnrok extensionType)
		{
			return !Enum.IsDefined(typeof(gnrok), extensionType);
		}

		public bool atgmz(dqgwr header, gnrok extensionType)
		{
			return this.dtdzu(header.zatrk, extensionType);
		}

		static pidtv()
		{
			pidtv.allowedExtensions = new Dictionary<zutnx, List<gnrok>>
			{
				{
					zutnx.qdqfo,
					new List<gnrok>
					{
						(gnrok)0,
						(gnrok)1,
						(gnrok)5,
						(gnrok)10,
						(gnrok)13,
						(gnrok)14,
						(gnrok)15,
						(gnrok)16,
						(gnrok)18,
						(gnrok)19,
						(gnrok)20,
						(gnrok)21,
						(gnrok)51,
						(gnrok)41,
						(gnrok)45,
						(gnrok)42,
						(gnrok)44,
						(gnrok)43,
						(gnrok)47,
						(gnrok)49,
						(gnrok)50
					}
				},
				{
					zutnx.xqjsn,
					new List<gnrok>
					{
						(gnrok)51,
						(gnrok)41,
						(gnrok)43,
						(gnrok)44,
						(gnrok)16
					}
				},
				{
					zutnx.voxnn,
					new List<gnrok>
					{
						(gnrok)0,
						(gnrok)1,
						(gnrok)10,
						(gnrok)14,
						(gnrok)15,
						(gnrok)16,
						(gnrok)19,
						(gnrok)20,
						(gnrok)42
					}
				},
				{
					zutnx.mpvzw,
					new List<gnrok>
					{
						(gnrok)5,
						(gnrok)13,
						(gnrok)18,
						(gnrok)47,
						(gnrok)48,
						(gnrok)50
					}
				},
				{
					zutnx.mitwd,
					new List<gnrok>
					{
						(gnrok)5,
						(gnrok)18
					}
				},
				{
					zutnx.nafnd,
					new List<gnrok>()
				},
				{
					zutnx.avyph,
					new List<gnrok>()
				},
				{
					zutnx.ojphf,
					new List<gnrok>()
				},
				{
					zutnx.wizja,
					new List<gnrok>
					{
						(gnrok)42
					}
				},
				{
					zutnx.eymap,
					new List<gnrok>()
				}
			};
		}

		private static readonly Dictionary<zutnx, List<gnrok>> allowedExtensions;
	}
}
