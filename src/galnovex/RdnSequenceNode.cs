/*
 * Decodes an RDN sequence: every child tbfyx meets becomes a new RdnNode appended to somri,
 * whatever its index.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class RdnSequenceNode : Rebex.Security.Cryptography.CryptographicCollection<RdnNode>, owhmv
	{
		internal RdnSequenceNode()
			: base(impwc.nrdnv)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			var item = new RdnNode();
			somri.Add(item);

			return item;
		}
	}
}
