/*
 * Extends cdokd with a concurrent dictionary of zqoqt objects keyed by Guid.
 */
using System;
using System.Collections.Concurrent;

namespace galnovex
{
	internal interface epura : pmtqv, cdokd, IDisposable
	{
		ConcurrentDictionary<Guid, zqoqt> iyvhz { get; }
	}
}
