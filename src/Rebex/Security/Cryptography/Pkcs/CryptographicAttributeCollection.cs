/*
 * Keeps a list of attribute nodes that the decoder fills: every child it reports becomes a new
 * node added to the list. Callers can then find a node or remove nodes by OID string.
 */
using System;
using galnovex;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs {
	internal class CryptographicAttributeCollection :
	CryptographicCollection<CryptographicAttributeNode>, owhmv {

		internal CryptographicAttributeCollection() :
		base(impwc.dpgtd) {
		}

		/// <summary>
		/// The decoder calls this for each child element, and the tag, form and position are all
		/// ignored. So every child becomes an attribute node, whatever it holds.
		/// </summary>
		owhmv owhmv.tbfyx(impwc value, bool isConstructed, int lengthType) {
			CryptographicAttributeNode node = new CryptographicAttributeNode();
			somri.Add(node);
			return node;
		}

		new public CryptographicAttributeNode this[int index] {
			get {
				return base[index];
			}
			set {
				base[index] = value;
			}
		}
		/// <summary>
		/// Returns the first node whose OID matches, or null when none does.
		/// </summary>
		public CryptographicAttributeNode this[string oid] {
			get {
				if (oid == null) {
					throw new ArgumentNullException("oid");
				}
				foreach (CryptographicAttributeNode node in this) {
					if (node.Oid.Value == oid) {
						return node;
					}
				}
				return null;
			}
		}

		internal void slijz(string oid) {
			if (oid == null) {
				throw new ArgumentNullException("oid");
			}
			// Removes every matching node, not just the first. The i-- keeps the index on the
			// element that shifts into the removed slot.
			for (int i = 0; i < this.Count; i++) {
				if (this[i].Oid.Value == oid) {
					RemoveAt(i);
					i--;
				}
			}
		}
	}

}
