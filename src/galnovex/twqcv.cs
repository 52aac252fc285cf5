/*
 * A read-only view over a slice of an array: the array, a start offset and a count. It is a
 * struct, so default(twqcv<T>) is a view with no array and no items.
 */
namespace galnovex
{
	/// <summary>
	/// A view (ArrayView) of count items of an array starting at an offset.
	/// </summary>
	internal readonly struct twqcv<T> : System.Collections.Generic.IReadOnlyList<T>
	{
		/// <summary>
		/// The empty view (over a zero-length array).
		/// </summary>
		public static readonly twqcv<T> nmkwy = new twqcv<T>(new T[0]);

		private readonly T[] array;
		private readonly int offset;
		private readonly int count;

		/// <summary>
		/// Views the whole array; a null array gives a view with no items.
		/// </summary>
		public twqcv(T[] array)
		{
			this.array = array;
			this.offset = 0;
			this.count = array == null ? 0 : array.Length;
		}

		/// <summary>
		/// Views the items of the array from offset to its end.
		/// </summary>
		public twqcv(T[] array, int offset)
			: this(array, offset, array == null ? 0 : array.Length - offset)
		{
		}

		/// <summary>
		/// Views count items of the array starting at offset.
		/// </summary>
		public twqcv(T[] array, int offset, int count)
		{
			if (array == null)
			{
				throw new System.ArgumentNullException("array");
			}
			if (offset < 0 || offset > array.Length)
			{
				throw new System.ArgumentOutOfRangeException("offset");
			}
			if (count < 0 || count > array.Length - offset)
			{
				throw new System.ArgumentOutOfRangeException("count");
			}
			this.array = array;
			this.offset = offset;
			this.count = count;
		}

		/// <summary>
		/// Number of items in the view.
		/// </summary>
		public int vczol
		{
			get { return count; }
		}

		/// <summary>
		/// Number of items in the view (same as vczol).
		/// </summary>
		public int Length
		{
			get { return count; }
		}

		public int Count
		{
			get { return count; }
		}

		/// <summary>
		/// The item at index within the view.
		/// </summary>
		public T this[int index]
		{
			get
			{
				if ((uint)index >= (uint)count)
				{
					throw new System.ArgumentOutOfRangeException("index");
				}
				return array[offset + index];
			}
			set
			{
				if ((uint)index >= (uint)count)
				{
					throw new System.ArgumentOutOfRangeException("index");
				}
				array[offset + index] = value;
			}
		}

		/// <summary>
		/// The underlying array (not a copy); null for a default view.
		/// </summary>
		public T[] yqnzg
		{
			get { return array; }
		}

		/// <summary>
		/// The viewed region as an array segment over the underlying array.
		/// </summary>
		public System.ArraySegment<T> xkhth
		{
			get { return array == null ? default(System.ArraySegment<T>) : new System.ArraySegment<T>(array, offset, count); }
		}

		/// <summary>
		/// Offset of the first viewed item in the underlying array.
		/// </summary>
		public int yuhze
		{
			get { return offset; }
		}

		/// <summary>
		/// True when the view lies in one array (yqnzg from yuhze on); false for a default view,
		/// which has no array.
		/// </summary>
		public bool aiiww
		{
			get { return array != null; }
		}

		/// <summary>
		/// True when the view has no items.
		/// </summary>
		public bool uvgli
		{
			get { return count == 0; }
		}

		/// <summary>
		/// True when the view is made of several parts rather than one array. A twqcv always views
		/// a single array, so this is false.
		/// </summary>
		public bool wptwu
		{
			get { return false; }
		}

		/// <summary>
		/// The parts of the view, each over one array: the view itself, or none for a view with no
		/// array.
		/// </summary>
		public twqcv<twqcv<T>> elcvz
		{
			get { return array == null ? twqcv<twqcv<T>>.nmkwy : new twqcv<twqcv<T>>(new twqcv<T>[] { this }); }
		}

		/// <summary>
		/// The viewed items as a view over one array: this view, or the empty view for a view with
		/// no array.
		/// </summary>
		public twqcv<T> cfybq()
		{
			return array == null ? nmkwy : this;
		}

		/// <summary>
		/// The only viewed item; a view holding no item or more than one throws.
		/// </summary>
		public T kxvrv()
		{
			if (count != 1)
			{
				throw new System.InvalidOperationException("The view does not hold exactly one item.");
			}
			return array[offset];
		}

		/// <summary>
		/// A view over a new array holding the items of this view followed by those of other
		/// that this view does not hold.
		/// </summary>
		public twqcv<T> izofp(twqcv<T> other)
		{
			System.Collections.Generic.List<T> result = new System.Collections.Generic.List<T>(count + other.count);
			for (int i = 0; i < count; i++)
			{
				result.Add(array[offset + i]);
			}
			for (int i = 0; i < other.count; i++)
			{
				T item = other.array[other.offset + i];
				if (!result.Contains(item))
				{
					result.Add(item);
				}
			}
			return new twqcv<T>(result.ToArray());
		}

		/// <summary>
		/// A view over a new array holding the items of this view followed by those of other.
		/// </summary>
		public twqcv<T> gjxut(twqcv<T> other)
		{
			T[] result = new T[count + other.count];
			if (count > 0)
			{
				System.Array.Copy(array, offset, result, 0, count);
			}
			if (other.count > 0)
			{
				System.Array.Copy(other.array, other.offset, result, count, other.count);
			}
			return new twqcv<T>(result);
		}

		/// <summary>
		/// Copies the viewed items into a new array, an empty one for a view with no array.
		/// </summary>
		public T[] bavyf()
		{
			T[] result = new T[count];
			if (count > 0)
			{
				System.Array.Copy(array, offset, result, 0, count);
			}
			return result;
		}

		/// <summary>
		/// Copies the viewed items to the start of destination, which must be at least as long.
		/// Overlapping views of one array are copied correctly.
		/// </summary>
		public void ozscp(twqcv<T> destination)
		{
			if (destination.count < count)
			{
				throw new System.ArgumentException("Destination is too short.", "destination");
			}
			if (count > 0)
			{
				System.Array.Copy(array, offset, destination.array, destination.offset, count);
			}
		}

		/// <summary>
		/// A view of the items from start to the end of this view.
		/// </summary>
		public twqcv<T> xbhle(int start)
		{
			return Slice(start, count - start);
		}

		/// <summary>
		/// True when the view holds an item equal to value.
		/// </summary>
		public bool tsqwi(T value)
		{
			return eywgy(value) >= 0;
		}

		/// <summary>
		/// True when any viewed item matches predicate.
		/// </summary>
		public bool uxamo(System.Func<T, bool> predicate)
		{
			for (int i = 0; i < count; i++)
			{
				if (predicate(array[offset + i]))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when every viewed item matches predicate; an empty view gives true.
		/// </summary>
		public bool mqibk(System.Func<T, bool> predicate)
		{
			for (int i = 0; i < count; i++)
			{
				if (!predicate(array[offset + i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Copies the viewed items into a new array; a view with no array gives null.
		/// </summary>
		public T[] ladlc()
		{
			if (array == null)
			{
				return null;
			}
			T[] result = new T[count];
			System.Array.Copy(array, offset, result, 0, count);
			return result;
		}

		/// <summary>
		/// Index within the view of the first item equal to value, or -1.
		/// </summary>
		public int eywgy(T value)
		{
			if (array == null)
			{
				return -1;
			}
			int index = System.Array.IndexOf(array, value, offset, count);
			return index < 0 ? -1 : index - offset;
		}

		/// <summary>
		/// A view of length items starting at start within this view.
		/// </summary>
		public twqcv<T> Slice(int start, int length)
		{
			if (start < 0 || start > count)
			{
				throw new System.ArgumentOutOfRangeException("start");
			}
			if (length < 0 || length > count - start)
			{
				throw new System.ArgumentOutOfRangeException("length");
			}
			if (array == null)
			{
				return this;
			}
			return new twqcv<T>(array, offset + start, length);
		}

		/// <summary>
		/// Enumerates the viewed items without boxing.
		/// </summary>
		public czoeb innkr()
		{
			return new czoeb(this);
		}

		System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
		{
			return innkr();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return innkr();
		}

		public static implicit operator twqcv<T>(T[] array)
		{
			return new twqcv<T>(array);
		}

		/// <summary>
		/// Views the items of the segment; a default segment, which has no array, gives a view with
		/// no items.
		/// </summary>
		public static implicit operator twqcv<T>(System.ArraySegment<T> segment)
		{
			return segment.Array == null ? default(twqcv<T>) : new twqcv<T>(segment.Array, segment.Offset, segment.Count);
		}

		/// <summary>
		/// The viewed region as an array segment (as xkhth).
		/// </summary>
		public static implicit operator System.ArraySegment<T>(twqcv<T> view)
		{
			return view.xkhth;
		}

		/// <summary>
		/// Enumerator over the items of a twqcv.
		/// </summary>
		public struct czoeb : System.Collections.Generic.IEnumerator<T>
		{
			private readonly twqcv<T> view;
			private int index;

			internal czoeb(twqcv<T> view)
			{
				this.view = view;
				this.index = -1;
			}

			public bool MoveNext()
			{
				if (index < view.count)
				{
					index++;
				}
				return index < view.count;
			}

			public T Current
			{
				get { return view.array[view.offset + index]; }
			}

			object System.Collections.IEnumerator.Current
			{
				get { return Current; }
			}

			public void Reset()
			{
				index = -1;
			}

			public void Dispose()
			{
			}
		}
	}
}
