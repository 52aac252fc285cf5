/*
 * Carries a PSK value with an initialized flag: the constructor rejects a value whose uvgli is
 * true, and both implicit conversions send a default, unset instance to mvphh.xvcdw before
 * wrapping the bytes.
 */
using System;

namespace galnovex
{
	internal struct bufbq
	{
		[twiit]
		private twqcv<byte> value;

		[twiit]
		private bool initialized;

		public bool hzrjf
		{
			get
			{
				return initialized;
			}
			set
			{
				initialized = value;
			}
		}

		public twqcv<byte> eoqcd
		{
			get
			{
				return this.value;
			}
			private set
			{
				this.value = value;
			}
		}

		public bufbq(twqcv<byte> p0)
		{
			// Required before assigning through the properties in a struct constructor.
			this = default(bufbq);
			if (p0.uvgli)
			{
				throw new ArgumentException("pskValue");
			}
			eoqcd = p0;
			hzrjf = true;
		}

		public static implicit operator qebve(bufbq psk)
		{
			if (!psk.hzrjf)
			{
				mvphh.xvcdw<bufbq>();
			}
			return new qebve(psk.eoqcd);
		}

		public static implicit operator dxlvx(bufbq psk)
		{
			if (!psk.hzrjf)
			{
				mvphh.xvcdw<bufbq>();
			}
			return new dxlvx(psk.eoqcd);
		}
	}
}
