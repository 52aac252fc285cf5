/*
 * Dictionary that keeps its entries in the order they were added: lookup by key, access by
 * position (ctgvi), the position of a key (hnclo), replacement of the value at a position (mychm)
 * and the values in order (ysnxz).
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace galnovex
{
	internal class pnhkx<TKey, TValue>
	{
		private readonly List<KeyValuePair<TKey, TValue>> entries = new List<KeyValuePair<TKey, TValue>>();
		private readonly Dictionary<TKey, int> positions = new Dictionary<TKey, int>();
		private readonly npodl values;

		public pnhkx()
		{
			values = new npodl(this);
		}

		public int Count
		{
			get
			{
				return entries.Count;
			}
		}

		/// <summary>
		/// The values in the order their entries were added.
		/// </summary>
		public npodl ysnxz
		{
			get
			{
				return values;
			}
		}

		/// <summary>
		/// The entry at index, counted in the order of adding.
		/// </summary>
		public KeyValuePair<TKey, TValue> ctgvi(int index)
		{
			return entries[index];
		}

		/// <summary>
		/// The position of the entry with key, or -1 when there is none.
		/// </summary>
		public int hnclo(TKey key)
		{
			int index;
			if (!positions.TryGetValue(key, out index))
			{
				return -1;
			}
			return index;
		}

		/// <summary>
		/// Replaces the value of the entry at index, keeping its key and position.
		/// </summary>
		public void mychm(int index, TValue value)
		{
			entries[index] = new KeyValuePair<TKey, TValue>(entries[index].Key, value);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			int index;
			if (positions.TryGetValue(key, out index))
			{
				value = entries[index].Value;
				return true;
			}
			value = default(TValue);
			return false;
		}

		public bool ContainsKey(TKey key)
		{
			return positions.ContainsKey(key);
		}

		/// <summary>
		/// Adds an entry at the end; a key already present throws ArgumentException.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			positions.Add(key, entries.Count);
			entries.Add(new KeyValuePair<TKey, TValue>(key, value));
		}

		public void Clear()
		{
			entries.Clear();
			positions.Clear();
		}

		/// <summary>
		/// The values of a pnhkx in order; kwgpk enumerates them without allocating.
		/// </summary>
		internal class npodl : IEnumerable<TValue>
		{
			private readonly pnhkx<TKey, TValue> owner;

			public npodl(pnhkx<TKey, TValue> owner)
			{
				this.owner = owner;
			}

			public ftqhp kwgpk()
			{
				return new ftqhp(owner.entries);
			}

			public IEnumerator<TValue> GetEnumerator()
			{
				return kwgpk();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return kwgpk();
			}

			internal struct ftqhp : IEnumerator<TValue>
			{
				private List<KeyValuePair<TKey, TValue>>.Enumerator inner;

				public ftqhp(List<KeyValuePair<TKey, TValue>> entries)
				{
					inner = entries.GetEnumerator();
				}

				public TValue Current
				{
					get
					{
						return inner.Current.Value;
					}
				}

				object IEnumerator.Current
				{
					get
					{
						return Current;
					}
				}

				public bool MoveNext()
				{
					return inner.MoveNext();
				}

				public void Reset()
				{
					((IEnumerator)inner).Reset();
				}

				public void Dispose()
				{
					inner.Dispose();
				}
			}
		}
	}
}
