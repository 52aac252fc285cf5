/*
 * Single-bit flags plus named combinations. For example, whccc (97) is dhonl, jmxcg and pjtsr
 * together, since 1+32+64 = 97.
 */
using System;

namespace galnovex
{
	[Flags]
	internal enum fefja
	{
		dhonl = 1,
		lvmlk = 2,
		xmtit = 4,
		drltg = 8,
		akcwb = 16,
		jmxcg = 32,
		pjtsr = 64,
		gplsq = 128,
		pxghi = 256,
		rcywp = 512,
		ijfmq = 1024,
		rzbpv = 32768,
		/// <summary>
		/// zrobd, 1052, is 1024+16+8+4, so it combines ijfmq, akcwb, drltg and xmtit.
		/// </summary>
		ohyju = 33,
		giyyi = 65,
		whccc = 97,
		qjfno = 193,
		zrobd = 1052
	}
}
