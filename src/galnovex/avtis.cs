/*
 * Flags with three single bits; iyqhs, which is 0, means no bit is set.
 */
using System;

namespace galnovex
{
	[Flags]
	internal enum avtis
	{
		iyqhs = 0,
		aaekq = 1,
		uqiku = 2,
		moypc = 4
	}
}
