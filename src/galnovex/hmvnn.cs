/*
 * Five single-bit flags. ggxjz, 31, sets all of them, since 1+2+4+8+16 = 31, and zxowx, 0, sets
 * none.
 */
using System;

namespace galnovex
{
	[Flags]
	internal enum hmvnn
	{
		zxowx = 0,
		cyvep = 1,
		yosfe = 2,
		enqtn = 4,
		pcsmz = 8,
		gwxdb = 16,
		ggxjz = 31
	}
}
