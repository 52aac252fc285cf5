/*
 * What one step of the record and handshake pipeline hands back: the state to carry into the next
 * call (rbfzi) and the outputs the step produced (xkuuc). Most steps produce exactly one output,
 * which brkyv returns; sdvqi tells whether any output was produced at all. sycfb builds values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace galnovex
{
	internal readonly struct rwnod<TState, TOutput>
	{
		private readonly TState state;
		private readonly IEnumerable<TOutput> outputs;

		public rwnod(TState state, IEnumerable<TOutput> outputs)
		{
			if (outputs == null)
			{
				throw new ArgumentNullException("outputs");
			}
			this.state = state;
			this.outputs = outputs;
		}

		/// <summary>
		/// The state for the next call of the step.
		/// </summary>
		public TState rbfzi
		{
			get { return state; }
		}

		/// <summary>
		/// All outputs, in the order the step produced them; empty for the default value.
		/// </summary>
		public IEnumerable<TOutput> xkuuc
		{
			get { return outputs ?? Enumerable.Empty<TOutput>(); }
		}

		/// <summary>
		/// True when the step produced at least one output.
		/// </summary>
		public bool sdvqi
		{
			get { return outputs != null && outputs.Any(); }
		}

		/// <summary>
		/// The first output; throws when the step produced none.
		/// </summary>
		public TOutput brkyv
		{
			get
			{
				if (!sdvqi)
				{
					throw new InvalidOperationException("The step produced no output.");
				}
				return outputs.First();
			}
		}
	}
}
