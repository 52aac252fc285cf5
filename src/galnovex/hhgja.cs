/*
 * Helpers for array views: zeujn joins two views into a new array, and xmfuw clears the items a
 * view covers (used to wipe key material and scratch buffers).
 */
using System;

namespace galnovex
{
	internal static class hhgja
	{
		/// <summary>
		/// A view of a new array holding the items of first followed by those of second.
		/// </summary>
		public static twqcv<T> zeujn<T>(twqcv<T> first, twqcv<T> second)
		{
			T[] joined = new T[first.Length + second.Length];
			first.ozscp(new twqcv<T>(joined, 0, first.Length));
			second.ozscp(new twqcv<T>(joined, first.Length, second.Length));
			return new twqcv<T>(joined);
		}

		/// <summary>
		/// Sets every item the view covers to its default value; the rest of the array is left
		/// alone.
		/// </summary>
		public static void xmfuw<T>(twqcv<T> view)
		{
			if (view.yqnzg != null && view.Length > 0)
			{
				Array.Clear(view.yqnzg, view.yuhze, view.Length);
			}
		}
	}
}
