/*
 * Holds a state value and runs asynchronous actions on it one at a time through a jbggk gate,
 * passing each action the current state and a setter. Reads and writes lock the gate, so kqjwf
 * returns the latest value set.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal class wojqu<T0> : IDisposable
	{
		public delegate void jvwec(T0 state);

		private T0 state;

		private readonly jbggk gate = new jbggk();

		public wojqu(T0 initialState)
		{
			SetState(initialState);
		}

		public T0 kqjwf
		{
			get
			{
				lock (gate)
				{
					return state;
				}
			}
		}

		public void Dispose()
		{
			gate.Dispose();
		}

		public Task zvhof(Func<T0, jvwec, Task> action)
		{
			return gate.ohgbs(() =>
			{
				T0 current;
				lock (gate)
				{
					current = state;
				}

				return action(current, SetState);
			});
		}

		public Task<T> fxjdn<T>(Func<T0, jvwec, Task<T>> action)
		{
			return gate.vgpib(() =>
			{
				T0 current;
				lock (gate)
				{
					current = state;
				}

				return action(current, SetState);
			});
		}

		private void SetState(T0 newState)
		{
			lock (gate)
			{
				state = newState;
			}
		}
	}
}
