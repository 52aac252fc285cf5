/*
 * Flags covering one byte's eight bits, plus the separate high bit 32768.
 */
using System;

namespace galnovex
{
	[Flags]
	internal enum dyazz
	{
		bqcht = 128,
		qsmjc = 64,
		jvjtx = 32,
		rxkgv = 16,
		prepw = 8,
		xzhcg = 4,
		tizxd = 2,
		xlhno = 1,
		xiisf = 32768
	}
}
