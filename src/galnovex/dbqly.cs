/*
 * Decodes the parts of a relative distinguished name. dbqly adds a new oaxbe for every child.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class dbqly : Rebex.Security.Cryptography.CryptographicCollection<oaxbe>, owhmv
	{
		internal dbqly()
			: base(impwc.dpgtd)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			var item = new oaxbe();
			somri.Add(item);

			return item;
		}
	}
}
