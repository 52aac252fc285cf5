/*
 * An optional value: either None (tlfzp, which is also default(rhmoy<T>)) or Some holding a
 * non-null value. A null value converted to rhmoy gives None.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace galnovex
{
	/// <summary>
	/// An optional value of type T.
	/// </summary>
	[DebuggerStepThrough]
	internal readonly struct rhmoy<T> : IEquatable<rhmoy<T>>
	{
		/// <summary>
		/// The None value.
		/// </summary>
		public static readonly rhmoy<T> tlfzp = default(rhmoy<T>);

		private readonly T value;
		private readonly bool hasValue;

		/// <summary>
		/// Some value; a null value gives None.
		/// </summary>
		public rhmoy(T value)
		{
			this.value = value;
			this.hasValue = (object)value != null;
		}

		/// <summary>
		/// True when a value is held.
		/// </summary>
		public bool HasValue
		{
			get { return hasValue; }
		}

		/// <summary>
		/// True when no value is held.
		/// </summary>
		public bool NoValue
		{
			get { return !hasValue; }
		}

		/// <summary>
		/// The held value; throws when None.
		/// </summary>
		public T Value()
		{
			if (!hasValue)
			{
				throw new InvalidOperationException(bwznh.EmptyMessage);
			}
			return value;
		}

		/// <summary>
		/// The held value, or fallback when None.
		/// </summary>
		public T bmcfw(T fallback)
		{
			return hasValue ? value : fallback;
		}

		/// <summary>
		/// The held value, or the result of fallback when None.
		/// </summary>
		public T vzqjk(Func<T> fallback)
		{
			if (fallback == null) throw new ArgumentNullException(nameof(fallback));
			return hasValue ? value : fallback();
		}

		/// <summary>
		/// Returns some(value) when a value is held, otherwise none().
		/// </summary>
		public TR mqypa<TR>(rbuys<T, TR> some, Func<TR> none)
		{
			if (some == null) throw new ArgumentNullException(nameof(some));
			if (none == null) throw new ArgumentNullException(nameof(none));
			return hasValue ? some(value) : none();
		}

		/// <summary>
		/// Calls some(value) when a value is held, otherwise none().
		/// </summary>
		public void psjtc(Action<T> some, Action none)
		{
			if (some == null) throw new ArgumentNullException(nameof(some));
			if (none == null) throw new ArgumentNullException(nameof(none));
			if (hasValue)
			{
				some(value);
			}
			else
			{
				none();
			}
		}

		/// <summary>
		/// True when both are None, or both hold equal values.
		/// </summary>
		public bool oxkjp(rhmoy<T> other)
		{
			return Equals(other);
		}

		public bool Equals(rhmoy<T> other)
		{
			if (hasValue != other.hasValue)
			{
				return false;
			}
			return !hasValue || EqualityComparer<T>.Default.Equals(value, other.value);
		}

		public override bool Equals(object obj)
		{
			return obj is rhmoy<T> && Equals((rhmoy<T>)obj);
		}

		public override int GetHashCode()
		{
			return hasValue ? EqualityComparer<T>.Default.GetHashCode(value) : 0;
		}

		public override string ToString()
		{
			return hasValue ? string.Format(bwznh.SomeFormat, value) : bwznh.NoneText;
		}

		public static bool operator ==(rhmoy<T> left, rhmoy<T> right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(rhmoy<T> left, rhmoy<T> right)
		{
			return !left.Equals(right);
		}

		public static implicit operator rhmoy<T>(T value)
		{
			return new rhmoy<T>(value);
		}

		public static explicit operator rhmoy<T>(SomeValue<T> some)
		{
			return new rhmoy<T>(some.Value);
		}
	}
}
