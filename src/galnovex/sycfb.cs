/*
 * Builds rwnod values: the new state paired with one output (rkstu) or with a sequence of outputs
 * (mpclb). The output type comes first in the type arguments.
 */
using System.Collections.Generic;

namespace galnovex
{
	internal static class sycfb
	{
		public static rwnod<TState, TOutput> rkstu<TOutput, TState>(TState state, TOutput output)
		{
			return new rwnod<TState, TOutput>(state, new TOutput[] { output });
		}

		public static rwnod<TState, TOutput> mpclb<TOutput, TState>(TState state, IEnumerable<TOutput> outputs)
		{
			return new rwnod<TState, TOutput>(state, outputs);
		}
	}
}
