/*
 * Collects AlgorithmIdentifier entries and passes impwc.dpgtd to its base collection. Reading
 * through owhmv creates a fresh identifier for every child at any index, adds it to somri and
 * returns it, so the reader fills it in place.
 */
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

#pragma warning disable 1591 // missing XML comment for publicly visible type or member
#pragma warning disable 618 // type or member is obsolete
#pragma warning disable 612 // type or member is obsolete
#pragma warning disable 649 // variable is never assigned
#pragma warning disable 219 // variable is assigned but its value is never used
#pragma warning disable 169 // field is never used

namespace galnovex
{
	internal class itqov : CryptographicCollection<Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier>, owhmv
	{

		public itqov() : base(impwc.dpgtd)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool isConstructed, int index)
		{


			Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier identifier = new Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier(); somri.Add(identifier);
			return identifier;
		}


	}
}
