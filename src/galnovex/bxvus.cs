/*
 * A list builder kept in a struct (pass it by ref). TStore says where the items live: pwoes<T>
 * for an array of its own that grows, nmbwx<T> for a fixed region of the caller's array. A
 * default instance has no storage (bcaya is true); make one with dvpkv.
 */
namespace galnovex
{
	/// <summary>
	/// Collects items in order, in storage of the kind TStore.
	/// </summary>
	internal struct bxvus<T, TStore>
	{
		private T[] items;
		private int start;
		private int capacity;
		private int count;

		internal bxvus(T[] items, int start, int capacity)
		{
			this.items = items;
			this.start = start;
			this.capacity = capacity;
			this.count = 0;
		}

		/// <summary>
		/// True for a builder with no storage (default, or released by chkwc).
		/// </summary>
		public bool bcaya
		{
			get { return items == null; }
		}

		/// <summary>
		/// Number of items added.
		/// </summary>
		public int soasc
		{
			get { return count; }
		}

		/// <summary>
		/// The item at index.
		/// </summary>
		public T this[int index]
		{
			get
			{
				if ((uint)index >= (uint)count)
				{
					throw new System.ArgumentOutOfRangeException("index");
				}
				return items[start + index];
			}
		}

		/// <summary>
		/// Adds item at the end.
		/// </summary>
		public void nfvgm(T item)
		{
			if (items == null)
			{
				throw new System.InvalidOperationException("The list builder has no storage.");
			}
			if (count == capacity)
			{
				Grow(count + 1);
			}
			items[start + count] = item;
			count++;
		}

		/// <summary>
		/// Adds every item of values at the end, in order.
		/// </summary>
		public void sgxsh(twqcv<T> values)
		{
			if (items == null)
			{
				throw new System.InvalidOperationException("The list builder has no storage.");
			}
			if (count + values.vczol > capacity)
			{
				Grow(count + values.vczol);
			}
			if (values.vczol > 0)
			{
				System.Array.Copy(values.yqnzg, values.yuhze, items, start + count, values.vczol);
			}
			count += values.vczol;
		}

		/// <summary>
		/// True when an added item equals item.
		/// </summary>
		public bool ywxic(T item)
		{
			if (items == null)
			{
				return false;
			}
			return System.Array.IndexOf(items, item, start, count) >= 0;
		}

		/// <summary>
		/// A new array holding the added items.
		/// </summary>
		public T[] azwms()
		{
			T[] result = new T[count];
			if (count > 0)
			{
				System.Array.Copy(items, start, result, 0, count);
			}
			return result;
		}

		/// <summary>
		/// The added items as an array: the storage array itself when the items fill it exactly,
		/// otherwise a copy.
		/// </summary>
		public T[] icbdu()
		{
			if (items != null && start == 0 && count == items.Length)
			{
				return items;
			}
			return azwms();
		}

		/// <summary>
		/// Drops the storage and the items; the builder becomes like default (bcaya true).
		/// </summary>
		public void chkwc()
		{
			items = null;
			start = 0;
			capacity = 0;
			count = 0;
		}

		private void Grow(int needed)
		{
			if (typeof(TStore) != typeof(pwoes<T>))
			{
				throw new System.InvalidOperationException("The list builder's array is full.");
			}
			int newCapacity = capacity == 0 ? 4 : capacity * 2;
			if (newCapacity < needed)
			{
				newCapacity = needed;
			}
			T[] larger = new T[newCapacity];
			System.Array.Copy(items, start, larger, 0, count);
			items = larger;
			start = 0;
			capacity = newCapacity;
		}
	}
}
