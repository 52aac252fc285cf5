/*
 * Equality comparer that matches objects by identity, ignoring any Equals or GetHashCode overrides
 * on T0.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace galnovex
{
	internal class ReferenceComparer<T0> : IEqualityComparer<T0> where T0 : class
	{
		public static ReferenceComparer<T0> Instance = new ReferenceComparer<T0>();

		public bool Equals(T0 x, T0 y)
		{
			return x == y;
		}

		public int GetHashCode(T0 obj)
		{
			return RuntimeHelpers.GetHashCode(obj);
		}
	}
}
