/*
 * Pairs signature bytes with their algorithm; only a zero algorithm value is rejected, and the
 * signature bytes are stored unchecked.
 */
using System;

namespace galnovex
{
	internal class ogpgi
	{
		[twiit]
		private twqcv<byte> signature;

		private jhjqd signatureAlgorithm;

		public twqcv<byte> psqbq => signature;

		public jhjqd lbstw
		{
			get
			{
				return signatureAlgorithm;
			}
			private set
			{
				signatureAlgorithm = value;
			}
		}

		public ogpgi(twqcv<byte> p0, jhjqd p1)
		{
			if (p1 == (jhjqd)0)
			{
				throw new ArgumentException("signatureAlgorithm");
			}
			lbstw = p1;
			signature = p0;
		}
	}
}
