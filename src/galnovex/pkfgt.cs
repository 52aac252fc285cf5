/*
 * A distinguished name as an owhmv node. The Name element is kept as its encoding, so a decoded
 * name is written back byte for byte, and tseua gives it as a DistinguishedName.
 */
using System;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class pkfgt : owhmv
	{
		private readonly hpylg encoded;

		/// <summary>
		/// Creates a blank node to be filled by a decoder.
		/// </summary>
		public pkfgt()
		{
			encoded = new hpylg();
		}

		public pkfgt(DistinguishedName name)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			encoded = new hpylg(name.ToArray());
		}

		public DistinguishedName tseua
		{
			get { return new DistinguishedName(encoded.qkwyu); }
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
			((owhmv)encoded).mukxj(type, constructed, index);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return ((owhmv)encoded).tbfyx(type, constructed, index);
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			((owhmv)encoded).izzcn(buffer, offset, count);
		}

		void owhmv.bcyuv()
		{
			((owhmv)encoded).bcyuv();
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.nwrei(encoded);
		}
	}
}
