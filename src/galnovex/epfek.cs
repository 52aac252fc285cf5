/*
 * A pseudo-random key, the output of the HKDF extract step (vxlma.kxaqp) and the key of its
 * expand step. rkfyo holds the key bytes; ikkis throws for a default value, which no constructor
 * built. It converts to the key bytes, like the other HKDF values dxlvx and entfv.
 */
using System;

namespace galnovex
{
	internal struct epfek
	{
		[twiit]
		private bool hasValue;

		[twiit]
		private twqcv<byte> key;

		public epfek(twqcv<byte> key)
		{
			this = default(epfek);
			if (key.uvgli)
			{
				throw new ArgumentNullException("key");
			}
			this.key = key;
			this.hasValue = true;
		}

		public twqcv<byte> rkfyo
		{
			get { return key; }
		}

		public void ikkis()
		{
			if (!hasValue)
			{
				mvphh.xvcdw<epfek>();
			}
		}

		public static implicit operator twqcv<byte>(epfek prk)
		{
			return prk.rkfyo;
		}
	}
}
