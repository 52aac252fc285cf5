/*
 * Key-value cache, locked on syncRoot, that forgets entries left unused. Time, counted in
 * Environment.TickCount milliseconds, is cut into generations one interval long. Rotate runs at
 * the start of each public operation: it ages current into previous and drops anything older. Find
 * promotes a hit in previous back to current.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace galnovex
{
	internal class jkbcf<T0, T1> : IEnumerable<KeyValuePair<T0, T1>>, IEnumerable
	{
		private class Entry
		{
			private long lastAccess;

			private T1 value;

			public T1 Value
			{
				get
				{
					return value;
				}
				set
				{
					this.value = value;
				}
			}

			public Entry(T1 value, Clock clock)
			{
				Value = value;
				Touch(clock);
			}

			public bool IsExpired(int interval, Clock clock)
			{
				return lastAccess + interval < clock.Elapsed;
			}

			public void Touch(Clock clock)
			{
				lastAccess = clock.Elapsed;
			}
		}

		private class Clock
		{
			private long elapsed;

			private int lastTick;

			public long Elapsed
			{
				get
				{
					int num = lastTick;
					lastTick = Environment.TickCount;
					// The difference is taken in unchecked int arithmetic and widened as uint, so
					// a TickCount rollover still adds the true gap: going from int.MaxValue - 5 to
					// int.MinValue + 4 adds 10.
					elapsed += (uint)(lastTick - num);
					return elapsed;
				}
			}

			public Clock()
			{
				Reset();
			}

			public void Reset()
			{
				elapsed = 0L;
				lastTick = Environment.TickCount;
			}
		}

		private readonly int interval;

		private readonly Clock clock;

		private Dictionary<T0, Entry> current;

		private Dictionary<T0, Entry> previous;

		private long generation;

		private readonly object syncRoot = new object();

		public int zabow
		{
			get
			{
				return interval;
			}
		}

		public jkbcf(int interval)
		{
			this.interval = interval;
			clock = new Clock();
			current = new Dictionary<T0, Entry>();
			previous = new Dictionary<T0, Entry>();
			generation = GetGeneration();
		}

		private long GetGeneration()
		{
			// A zero interval makes this division throw DivideByZeroException, and so makes the
			// constructor throw as well.
			return clock.Elapsed / zabow;
		}

		public T1 reseg(T0 key, T1 value)
		{
			lock (syncRoot)
			{
				Rotate();
				// No expiry check here, so storing a key that is stale in previous revives that
				// entry with the new value.
				Entry entry = Find(key, false);
				if (entry != null)
				{
					entry.Value = value;
				}
				else
				{
					current[key] = new Entry(value, clock);
				}
				return value;
			}
		}

		public T1 mvsuh(T0 key)
		{
			lock (syncRoot)
			{
				Rotate();
				Entry entry = Find(key, true);
				if (entry != null)
				{
					return entry.Value;
				}
				// A miss and a stored default value look alike here; kdswp tells them apart.
				return default(T1);
			}
		}

		public bool kdswp(T0 key, out T1 value)
		{
			lock (syncRoot)
			{
				Rotate();
				Entry entry = Find(key, true);
				if (entry != null)
				{
					value = entry.Value;
					return true;
				}
				value = default(T1);
				return false;
			}
		}

		public void sedao()
		{
			lock (syncRoot)
			{
				previous.Clear();
				current.Clear();
			}
		}

		/// <summary>
		/// Example: moving from generation 4 to 5 clears previous and passes both maps by reference
		/// to xevry.afzzr. A jump from 4 to 7 also clears current, whose entries are all more than
		/// one generation old.
		/// </summary>
		private void Rotate()
		{
			long num = GetGeneration();
			if (num == generation)
			{
				return;
			}
			previous.Clear();
			if (num == generation + 1)
			{
				xevry.afzzr(ref previous, ref current);
			}
			else
			{
				current.Clear();
			}
			generation = num;
		}

		private Entry Find(T0 key, bool checkExpiry)
		{
			// Entries in current are returned without an expiry check; only entries still in
			// previous can be found expired and removed.
			Entry entry = FindIn(current, key, false);
			if (entry != null)
			{
				return entry;
			}
			entry = FindIn(previous, key, checkExpiry);
			if (entry != null)
			{
				previous.Remove(key);
				current[key] = entry;
			}
			return entry;
		}

		private Entry FindIn(Dictionary<T0, Entry> entries, T0 key, bool checkExpiry)
		{
			if (entries.TryGetValue(key, out var value))
			{
				if (checkExpiry && value.IsExpired(zabow, clock))
				{
					entries.Remove(key);
					value = null;
				}
				else
				{
					value.Touch(clock);
				}
			}
			return value;
		}

		public IEnumerator<KeyValuePair<T0, T1>> GetEnumerator()
		{
			// Only current is enumerated, so entries still waiting in previous are not listed.
			List<KeyValuePair<T0, T1>> snapshot = new List<KeyValuePair<T0, T1>>();
			lock (syncRoot)
			{
				foreach (KeyValuePair<T0, Entry> pair in current)
				{
					snapshot.Add(new KeyValuePair<T0, T1>(pair.Key, pair.Value.Value));
				}
			}
			foreach (KeyValuePair<T0, T1> item in snapshot)
			{
				yield return item;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
