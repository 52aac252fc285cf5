/*
 * Wraps any value, null included, as a one-element sequence produced lazily by an iterator.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace galnovex
{
	[DebuggerStepThrough]
	internal static class SingleItemExtensions
	{
		public static IEnumerable<TInput> ToEnumerable<TInput>(this TInput element)
		{
			yield return element;
		}
	}
}
