/*
 * A receiving channel that can also wait for a notification of the given kind, with or without
 * a timeout.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal interface ydjqt : dycni, pksan, IDisposable, kxhcr
	{
		Task<int> zncnx(ynpzj p0);

		Task<int> ytnth(ynpzj p0, TimeSpan p1);
	}
}
