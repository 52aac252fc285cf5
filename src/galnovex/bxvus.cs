/*
 * A list builder kept in a struct (pass it by ref). TStore is the allocator of its buffers:
 * pwoes<T> rents them from the shared pool and takes them back when the builder grows or is
 * released; nmbwx<T> has none, and the builder writes into a fixed region of the caller's
 * array. A default instance has no storage (bcaya is true); make one with dvpkv.
 */
namespace galnovex
{
	/// <summary>
	/// Collects items in order, in buffers from the allocator TStore.
	/// </summary>
	internal struct bxvus<T, TStore> where TStore : struct, fplsy<T>
	{
		private TStore store;
		private hgqze<T> buffer;
		private bool owned;
		private T[] items;
		private int start;
		private int capacity;
		private int count;

		/// <summary>
		/// A builder on a buffer from the allocator, with room for at least capacity items.
		/// </summary>
		internal bxvus(int capacity)
		{
			this.store = default(TStore);
			this.buffer = this.store.nuxkx(capacity);
			this.owned = true;
			this.items = this.buffer.fzicz;
			this.start = 0;
			this.capacity = this.items.Length;
			this.count = 0;
		}

		/// <summary>
		/// A builder that writes into capacity items of array starting at start.
		/// </summary>
		internal bxvus(T[] array, int start, int capacity)
		{
			this.store = default(TStore);
			this.buffer = default(hgqze<T>);
			this.owned = false;
			this.items = array;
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
			EnsureRoom(1);
			items[start + count] = item;
			count++;
		}

		/// <summary>
		/// Adds every item of values at the end, in order.
		/// </summary>
		public void sgxsh(twqcv<T> values)
		{
			EnsureRoom(values.vczol);
			if (values.vczol > 0)
			{
				System.Array.Copy(values.yqnzg, values.yuhze, items, start + count, values.vczol);
			}
			count += values.vczol;
		}

		/// <summary>
		/// Puts item at index, moving the items from index on one place up.
		/// </summary>
		public void uqnjn(int index, T item)
		{
			if ((uint)index > (uint)count)
			{
				throw new System.ArgumentOutOfRangeException("index");
			}
			EnsureRoom(1);
			System.Array.Copy(items, start + index, items, start + index + 1, count - index);
			items[start + index] = item;
			count++;
		}

		/// <summary>
		/// Removes the item at index, moving the later items one place down.
		/// </summary>
		public void zywoh(int index)
		{
			feemc(index, 1);
		}

		/// <summary>
		/// Removes length items from index on, moving the later items down.
		/// </summary>
		public void feemc(int index, int length)
		{
			if (index < 0 || length < 0 || index > count - length)
			{
				throw new System.ArgumentOutOfRangeException("index");
			}
			System.Array.Copy(items, start + index + length, items, start + index, count - index - length);
			count -= length;
			System.Array.Clear(items, start + count, length);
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
		/// Returns a new array of the added items and releases the builder (as chkwc).
		/// </summary>
		public T[] azwms()
		{
			T[] result = icbdu();
			chkwc();
			return result;
		}

		/// <summary>
		/// Returns a new array of the added items; the builder keeps its storage.
		/// </summary>
		public T[] icbdu()
		{
			T[] result = new T[count];
			if (count > 0)
			{
				System.Array.Copy(items, start, result, 0, count);
			}
			return result;
		}

		/// <summary>
		/// Gives the buffer back to the allocator and drops the items; the builder becomes like
		/// default (bcaya true).
		/// </summary>
		public void chkwc()
		{
			if (owned)
			{
				store.easvl(buffer);
			}
			buffer = default(hgqze<T>);
			owned = false;
			items = null;
			start = 0;
			capacity = 0;
			count = 0;
		}

		private void EnsureRoom(int added)
		{
			if (items == null)
			{
				throw new System.InvalidOperationException("The list builder has no storage.");
			}
			int needed = count + added;
			if (needed <= capacity)
			{
				return;
			}
			int newCapacity = capacity == 0 ? 4 : capacity * 2;
			if (newCapacity < needed)
			{
				newCapacity = needed;
			}
			hgqze<T> larger = store.nuxkx(newCapacity);
			System.Array.Copy(items, start, larger.fzicz, 0, count);
			if (owned)
			{
				store.easvl(buffer);
			}
			buffer = larger;
			owned = true;
			items = larger.fzicz;
			start = 0;
			capacity = items.Length;
		}
	}
}
