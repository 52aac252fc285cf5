/*
 * Wraps arrays as twqcv views, narrows ArraySegments, searches arrays for any of several values,
 * and rents and returns pooled buffers. All the slicing aliases lead into vksrp, qvniw and ruzyn,
 * which add a null check before constructing twqcv. pwoes takes buffers from qbjsu<T0>.lsrtl and
 * gives them back to that same pool, so each item from nuxkx is meant to go back through easvl.
 */
using System;

namespace galnovex
{
	internal static class eyczm
	{
		public static void yycwo<T>(ref T[] array, int newSize)
		{
			System.Array.Resize(ref array, newSize);
		}

		public static twqcv<T> vksrp<T>(this T[] array, int offset)
		{
			if (array == null)
				throw new System.ArgumentNullException("array");

			return new twqcv<T>(array, offset);
		}

		public static twqcv<T> qvniw<T>(this T[] array)
		{
			if (array == null)
				throw new System.ArgumentNullException("array");

			return new twqcv<T>(array);
		}

		public static twqcv<T> ruzyn<T>(this T[] array, int offset, int count)
		{
			if (array == null)
				throw new System.ArgumentNullException("array");

			return new twqcv<T>(array, offset, count);
		}

		public static twqcv<T> tvtvz<T>(this T[] array)
		{
			return qvniw(array);
		}

		public static twqcv<T> xopoj<T>(this T[] array, int offset)
		{
			return vksrp(array, offset);
		}

		public static twqcv<T> zzpnt<T>(this T[] array, int offset, int count)
		{
			return ruzyn(array, offset, count);
		}

		public static twqcv<T> pquku<T>(this T[] array)
		{
			return qvniw(array);
		}

		public static twqcv<T> agjhq<T>(this T[] array, int offset)
		{
			return vksrp(array, offset);
		}

		public static twqcv<T> ecgxb<T>(this T[] array, int offset, int count)
		{
			return ruzyn(array, offset, count);
		}

		public static int oteza<T>(this T[] array, params T[] values)
		{
			if (array == null)
				throw new System.ArgumentNullException("array");

			return bbeav(array, 0, array.Length, values);
		}

		/// <summary>
		/// Searches for each value in turn within count items from startIndex and returns the first
		/// hit in values order, not the lowest index, so array {1, 2, 3} with values (3, 1) gives
		/// 2. It returns -1 when none is found, and an empty values list throws.
		/// </summary>
		public static int bbeav<T>(this T[] array, int startIndex, int count, params T[] values)
		{
			if (array == null)
				throw new System.ArgumentNullException("array");
			if (values == null)
				throw new System.ArgumentNullException("values");
			if (values.Length == 0)
				throw new System.ArgumentException("At least one argument is required.", "values");

			foreach (T item in values)
			{
				int index = System.Array.IndexOf(array, item, startIndex, count);
				if (index >= 0)
					return index;
			}

			return -1;
		}
	}

	/// <summary>
	/// nuxkx pairs the array from drslp(length) with a twqcv view of it in an hgqze. easvl hands
	/// item.fzicz back through ktqav with true as the second argument.
	/// </summary>
	internal struct pwoes<T0> : fplsy<T0>
	{
		public hgqze<T0> nuxkx(int length)
		{
			T0[] buffer = qbjsu<T0>.lsrtl.drslp(length);
			return new hgqze<T0>((twqcv<T0>)buffer, buffer);
		}

		public void easvl(hgqze<T0> item)
		{
			qbjsu<T0>.lsrtl.ktqav(item.fzicz, true);
		}
	}

	internal static class enkol
	{
		/// <summary>
		/// Copies the segment's items into a new array of exactly Count items. A default segment
		/// with no array throws.
		/// </summary>
		public static T[] rpdsf<T>(this System.ArraySegment<T> segment)
		{
			if (segment.Array == null)
				throw new System.InvalidOperationException("Array is null.");

			T[] result = new T[segment.Count];
			System.Array.Copy(segment.Array, segment.Offset, result, 0, result.Length);

			return result;
		}

		/// <summary>
		/// Keeps the start and replaces the length.
		/// </summary>
		public static System.ArraySegment<T> vhkao<T>(this System.ArraySegment<T> segment, int count)
		{
			return new System.ArraySegment<T>(segment.Array, segment.Offset, count);
		}

		/// <summary>
		/// Skips offset items from the front, so offset 10 and count 20 with 5 gives offset 15 and
		/// count 15. The ArraySegment constructor throws if the result leaves the array.
		/// </summary>
		public static System.ArraySegment<T> lbgwh<T>(this System.ArraySegment<T> segment, int offset)
		{
			return new System.ArraySegment<T>(segment.Array, segment.Offset + offset, segment.Count - offset);
		}

		/// <summary>
		/// Offset is measured from the segment's start, not from the array's start.
		/// </summary>
		public static System.ArraySegment<T> gxypi<T>(this System.ArraySegment<T> segment, int offset, int count)
		{
			return new System.ArraySegment<T>(segment.Array, segment.Offset + offset, count);
		}
	}
}
