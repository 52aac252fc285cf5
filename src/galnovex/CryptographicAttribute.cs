/*
 * Decodes the parts of a relative distinguished name. RdnNode adds a new AttributeTypeAndValueNode
 * for every child, and each such node pairs an OID with the raw bytes of its value. Those bytes
 * are encoded from a node when built, or filled by decoding.
 */
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class RdnNode : Rebex.Security.Cryptography.CryptographicCollection<AttributeTypeAndValueNode>, owhmv
	{
		internal RdnNode()
			: base(impwc.dpgtd)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			var item = new AttributeTypeAndValueNode();
			somri.Add(item);

			return item;
		}
	}

	internal class AttributeTypeAndValueNode : owhmv
	{
		private readonly gadot type;
		private readonly hpylg value;

		public AttributeTypeAndValueNode()
		{
			type = new gadot();
			value = new hpylg();
		}

		public AttributeTypeAndValueNode(ObjectIdentifier oid, owhmv node)
		{
			type = new gadot(oid);
			value = new hpylg(gqxtn.gelyr(node));
		}

		public ObjectIdentifier Type
		{
			get { return type.ufnhq; }
		}

		public byte[] Value
		{
			get { return value.qkwyu; }
		}

		void owhmv.mukxj(impwc tag, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, tag, constructed);
		}

		/// <summary>
		/// Hands back the preallocated type and value fields at positions 0 and 1; any further
		/// child returns null.
		/// </summary>
		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			switch (index)
			{
			case 0: return type;
			case 1: return value;
			default: return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.mbjqr(new owhmv[] { type, value });
		}
	}
}
