/*
 * Delegate that processes an array segment and returns an int.
 */
using System;

namespace galnovex
{
	internal delegate int ejvgi<T0>(System.ArraySegment<T0> segment);
}
