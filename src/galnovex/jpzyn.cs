/*
 * The other TLS 1.3 write key beside nxawb: key bytes whose length must equal the key size in bits
 * divided by 8.
 */
using System;

namespace galnovex
{
	internal struct jpzyn
	{
		private readonly twqcv<byte> keyBytes;

		private readonly bool initialized;

		public twqcv<byte> fujxk => keyBytes;

		public jpzyn(twqcv<byte> key, etggo size)
		{
			if (key.Length != size.hbkjd)
			{
				throw new ArgumentException("key");
			}
			keyBytes = key;
			initialized = true;
		}

		/// <summary>
		/// Throws for an unset key.
		/// </summary>
		public void gdxzf()
		{
			if (!initialized)
			{
				mvphh.xvcdw<jpzyn>();
			}
		}
	}
}
