/*
 * Seven single-bit flags. yltdn, 111, combines every bit except edaqp (16), since 1+2+4+8+32+64 =
 * 111.
 */
using System;

namespace galnovex
{
	[Flags]
	internal enum bcwyp
	{
		ompmp = 1,
		tbscg = 2,
		tsjaa = 4,
		phaom = 8,
		edaqp = 16,
		jiuim = 32,
		frzof = 64,
		yltdn = 111
	}
}
