/*
 * Flags type whose only bit is pfewu (1); hkojh, 0, means no bit is set.
 */
using System;

namespace galnovex
{
	[Flags]
	internal enum hxnvj
	{
		hkojh = 0,
		pfewu = 1
	}
}
