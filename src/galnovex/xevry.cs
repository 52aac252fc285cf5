using System;

namespace galnovex
{
	/// <summary>
	/// Argument checks and small helpers shared by the library.
	/// </summary>
	internal static class xevry
	{
		/// <summary>
		/// The path separators a path is split on when the caller names none: '/' and '\'.
		/// </summary>
		public static readonly char[] dcgzc = new char[] { '/', '\\' };

		/// <summary>
		/// The wildcard characters of a file mask.
		/// </summary>
		public static readonly char[] qlezo = new char[] { '*', '?' };

		/// <summary>
		/// The id of the calling managed thread.
		/// </summary>
		public static int nrtpd
		{
			get { return Environment.CurrentManagedThreadId; }
		}

		/// <summary>
		/// Swaps the two values.
		/// </summary>
		public static void afzzr<T>(ref T first, ref T second)
		{
			T value = first;
			first = second;
			second = value;
		}

		/// <summary>
		/// Checks that the array is not null and that offset and count lie within it.
		/// </summary>
		public static void qeesn(byte[] array, string arrayName, int offset, string offsetName, int count, string countName)
		{
			if (array == null)
			{
				throw new ArgumentNullException(arrayName);
			}
			if (offset < 0 || offset > array.Length)
			{
				throw new ArgumentOutOfRangeException(offsetName);
			}
			if (count < 0 || count > array.Length - offset)
			{
				throw new ArgumentOutOfRangeException(countName);
			}
		}

		/// <summary>
		/// Checks that the array is not null and that offset and count lie within it.
		/// </summary>
		public static void ltuiw(byte[] array, int offset, int count)
		{
			qeesn(array, "array", offset, "offset", count, "count");
		}

		/// <summary>
		/// Checks that the string is neither null nor empty.
		/// </summary>
		public static void jvimo(string value, string name)
		{
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}
			if (value.Length == 0)
			{
				throw new ArgumentException("Value cannot be empty.", name);
			}
		}

		/// <summary>
		/// Checks that the number is a valid TCP/UDP port (0 to 65535).
		/// </summary>
		public static void fkuhn(int port, string name)
		{
			if (port < System.Net.IPEndPoint.MinPort || port > System.Net.IPEndPoint.MaxPort)
			{
				throw new ArgumentOutOfRangeException(name);
			}
		}
	}
}
