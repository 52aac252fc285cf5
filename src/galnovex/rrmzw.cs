/*
 * Serves as the serializable base for items that carry an atiti kind and write themselves into
 * bytes. Subclasses give their size in gzqss and write from an offset in irclw. kzbzr allocates
 * exactly gzqss bytes and fills them from offset 0.
 */

namespace galnovex
{
	[System.Serializable]
	internal abstract class rrmzw
	{
		private atiti type;

		public atiti cblgv
		{
			get
			{
				return type;
			}
		}

		public abstract int gzqss
		{
			get;
		}

		public rrmzw(atiti kind)
		{
			type = kind;
		}

		public abstract void irclw(byte[] buffer, int offset);

		public byte[] kzbzr()
		{
			byte[] array = new byte[gzqss];
			irclw(array, 0);
			return array;
		}
	}
}
