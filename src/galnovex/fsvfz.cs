/*
 * Defines an item of kind atiti.ipykn that always writes a single byte of value 1.
 */

namespace galnovex
{
	internal class fsvfz : rrmzw
	{
		public override int gzqss
		{
			get
			{
				return 1;
			}
		}

		public override void irclw(byte[] buffer, int offset)
		{
			buffer[offset] = 1;
		}

		public fsvfz()
			: base(atiti.ipykn)
		{
		}
	}
}
