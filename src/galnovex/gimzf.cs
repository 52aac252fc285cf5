/*
 * Keeps a list of object identifiers that the decoder fills, one node per child. The indexer
 * exposes nodes as identifiers, wraps assigned values back into nodes and rejects null.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex {
	internal class gimzf : CryptographicCollection<gadot>, owhmv {

		internal gimzf() : base(impwc.nrdnv) {
		}

		owhmv owhmv.tbfyx(impwc value, bool isConstructed, int lengthType) {
			gadot node = new gadot();
			somri.Add(node);
			return node;
		}

		new public ObjectIdentifier this[int index] {
			get {
				return base[index].ufnhq;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				base[index] = new gadot(value);
			}
		}
	}
}
