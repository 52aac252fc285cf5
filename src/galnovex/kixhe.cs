/*
 * Wraps a byte buffer; the constructor refuses any buffer whose uvgli flag is set.
 */
using System;

namespace galnovex
{
	internal struct kixhe
	{
		private twqcv<byte> data;

		public twqcv<byte> dvvhd
		{
			get
			{
				return data;
			}
		}

		public kixhe(twqcv<byte> value)
		{
			this = default(kixhe);
			if (value.uvgli)
			{
				throw new ArgumentNullException("value");
			}
			data = value;
		}
	}
}
