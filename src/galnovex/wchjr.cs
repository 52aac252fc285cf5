/*
 * Combines two equal-length byte views into an output view through aqjgp.yzlis, skipping the call
 * when all three report uvgli.
 */
using System;

namespace galnovex
{
	internal class wchjr
	{
		public static twqcv<byte> dqcgs(twqcv<byte> left, twqcv<byte> right, twqcv<byte> output)
		{
			if (left.uvgli && right.uvgli && output.uvgli)
			{
				return output;
			}
			if (left.Length != right.Length || left.Length != output.Length)
			{
				throw new ArgumentException(@"All views should have same length.");
			}
			aqjgp.yzlis(left.ladlc(), 0, right.ladlc(), 0, output.ladlc(), 0, left.Length);
			return output;
		}
	}
}
