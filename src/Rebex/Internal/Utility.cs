using System;
using System.Collections.Generic;

namespace Rebex.Internal
{
	/// <summary>
	/// Helpers for short-lived lists: one cleared list per item type and thread is kept for reuse.
	/// </summary>
	internal static class Utility
	{
		private const int MaxPooledCapacity = 1024;

		private static class ListPool<T>
		{
			[ThreadStatic]
			public static List<T> Cached;
		}

		/// <summary>
		/// Gets an empty list with room for at least capacity items; hand it back with Free.
		/// </summary>
		public static List<T> GetList<T>(int capacity)
		{
			if (capacity < 0)
				throw new ArgumentOutOfRangeException("capacity");

			List<T> list = ListPool<T>.Cached;
			if (list != null)
			{
				ListPool<T>.Cached = null;
				if (list.Capacity < capacity)
					list.Capacity = capacity;
				return list;
			}
			return new List<T>(capacity);
		}

		/// <summary>
		/// Clears a list from GetList and keeps it for the next GetList call on this thread.
		/// </summary>
		public static void Free<T>(this List<T> list)
		{
			if (list == null)
				return;

			list.Clear();
			if (list.Capacity <= MaxPooledCapacity)
				ListPool<T>.Cached = list;
		}
	}
}
