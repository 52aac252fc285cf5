/*
 * One attribute type and value of a relative distinguished name: an OID paired with the raw
 * bytes of its value. Those bytes are encoded from a node when built, or filled by decoding.
 */
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class oaxbe : owhmv
	{
		private readonly gadot type;
		private readonly hpylg value;

		public oaxbe()
		{
			type = new gadot();
			value = new hpylg();
		}

		public oaxbe(ObjectIdentifier oid, owhmv node)
		{
			type = new gadot(oid);
			value = new hpylg(gqxtn.gelyr(node));
		}

		public ObjectIdentifier rpqcn
		{
			get { return type.ufnhq; }
		}

		public byte[] pmrxg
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
