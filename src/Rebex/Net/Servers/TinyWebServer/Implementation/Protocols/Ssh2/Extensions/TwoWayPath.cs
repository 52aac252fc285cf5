using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// A view of a range of an array: the array, the first index and the number of used items.
	/// </summary>
	internal readonly struct TwoWayPath<T> : IEquatable<TwoWayPath<T>>
	{
		private readonly T[] _array;
		private readonly int _offset;
		private readonly int _count;

		public TwoWayPath(T[] array, int offset, int count)
		{
			if (array == null)
			{
				throw new ArgumentNullException(nameof(array));
			}
			if (offset < 0 || offset > array.Length)
			{
				throw new ArgumentOutOfRangeException(nameof(offset));
			}
			if (count < 0 || count > array.Length - offset)
			{
				throw new ArgumentOutOfRangeException(nameof(count));
			}
			_array = array;
			_offset = offset;
			_count = count;
		}

		public T[] Array => _array;

		public int Offset => _offset;

		public int UsedCount => _count;

		public bool IsNull => _array == null;

		public bool Equals(TwoWayPath<T> other)
		{
			if (_count != other._count || IsNull != other.IsNull)
			{
				return false;
			}
			var comparer = System.Collections.Generic.EqualityComparer<T>.Default;
			for (int i = 0; i < _count; i++)
			{
				if (!comparer.Equals(_array[_offset + i], other._array[other._offset + i]))
				{
					return false;
				}
			}
			return true;
		}

		public override bool Equals(object obj)
		{
			return obj is TwoWayPath<T> && Equals((TwoWayPath<T>)obj);
		}

		public override int GetHashCode()
		{
			int hash = _count;
			var comparer = System.Collections.Generic.EqualityComparer<T>.Default;
			for (int i = 0; i < _count; i++)
			{
				hash = hash * 31 + comparer.GetHashCode(_array[_offset + i]);
			}
			return hash;
		}
	}

	/// <summary>
	/// Builds array views.
	/// </summary>
	internal static class TwoWayPath
	{
		public static TwoWayPath<T> Create<T>(T[] array, int offset, int count)
		{
			return new TwoWayPath<T>(array, offset, count);
		}
	}
}
