using System;

namespace galnovex
{
	/// <summary>
	/// A read-only view of a part of an array: the array, an offset and a count.
	/// </summary>
	internal struct twqcv<T>
	{
		private readonly T[] array;
		private readonly int offset;
		private readonly int count;

		public twqcv(T[] array)
			: this(array, 0, array == null ? 0 : array.Length)
		{
		}

		public twqcv(T[] array, int offset)
			: this(array, offset, array == null ? 0 : array.Length - offset)
		{
		}

		public twqcv(T[] array, int offset, int count)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			if (offset < 0 || count < 0 || offset > array.Length - count)
				throw new ArgumentOutOfRangeException("count");

			this.array = array;
			this.offset = offset;
			this.count = count;
		}

		/// <summary>
		/// A view of the whole array; a null array gives the empty default view.
		/// </summary>
		public static implicit operator twqcv<T>(T[] array)
		{
			return array == null ? default(twqcv<T>) : new twqcv<T>(array);
		}

		/// <summary>
		/// Gets the number of items in the view.
		/// </summary>
		public int vczol
		{
			get { return count; }
		}

		/// <summary>
		/// Gets the item at the given position of the view.
		/// </summary>
		public T this[int index]
		{
			get
			{
				if ((uint)index >= (uint)count)
					throw new ArgumentOutOfRangeException("index");
				return array[offset + index];
			}
		}

		/// <summary>
		/// Returns the part of this view that starts at the given position and has the given count.
		/// </summary>
		public twqcv<T> plpfo(int start, int length)
		{
			if (start < 0 || length < 0 || start > count - length)
				throw new ArgumentOutOfRangeException("length");
			return new twqcv<T>(array, offset + start, length);
		}

		/// <summary>
		/// Returns the position of the first item equal to the given one, or -1.
		/// </summary>
		public int eywgy(T item)
		{
			if (array == null)
				return -1;
			int index = Array.IndexOf(array, item, offset, count);
			return index < 0 ? -1 : index - offset;
		}
	}
}
