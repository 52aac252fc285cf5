/*
 * Decodes an RDN sequence: every child tbfyx meets becomes a new dbqly appended to somri,
 * whatever its index.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class ikguw : Rebex.Security.Cryptography.CryptographicCollection<dbqly>, owhmv
	{
		internal ikguw()
			: base(impwc.nrdnv)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			var item = new dbqly();
			somri.Add(item);

			return item;
		}
	}
}
