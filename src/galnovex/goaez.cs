/*
 * Delegate that takes an array segment and returns an int.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal delegate int goaez<T0>(System.ArraySegment<T0> segment);
}
