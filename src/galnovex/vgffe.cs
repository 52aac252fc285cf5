/*
 * Holds one reference that threads replace through Interlocked.CompareExchange. htccl always swaps
 * and returns the old value. kvlkx and xumml each make a single attempt against the value they
 * read and report whether that value was still in place.
 */
using System;
using System.Threading;

namespace galnovex
{
	internal class vgffe<T0> where T0 : class
	{
		private T0 current;

		public T0 srkri
		{
			get
			{
				return current;
			}
		}

		public vgffe()
		{
			current = default(T0);
		}

		public vgffe(T0 initialValue)
		{
			current = initialValue;
		}

		public T0 htccl(T0 newValue)
		{
			T0 val = current;
			T0 val2;
			do
			{
				val2 = val;
				// Retries until the exchange sees the snapshot it compared against, so the value
				// returned is the one actually replaced.
				val = Interlocked.CompareExchange<T0>(ref current, newValue, val2);
			}
			while (!object.Equals(val, val2));
			return val;
		}

		public bool kvlkx(T0 newValue)
		{
			T0 val = current;
			T0 val2 = Interlocked.CompareExchange<T0>(ref current, newValue, val);
			return object.Equals(val, val2);
		}

		public bool xumml(T0 newValue, Func<T0, T0, bool> condition)
		{
			T0 val = current;
			if (!condition(val, newValue))
			{
				return false;
			}
			T0 val2 = Interlocked.CompareExchange<T0>(ref current, newValue, val);
			return object.Equals(val, val2);
		}

		public static implicit operator T0(vgffe<T0> atomic)
		{
			if (atomic != null)
			{
				return atomic.srkri;
			}
			return default(T0);
		}
	}
}
