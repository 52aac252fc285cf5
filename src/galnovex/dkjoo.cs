/*
 * Helpers on optional values (rhmoy): edrlu maps the value, when there is one, to an optional
 * value of another type; xofjz keeps it only when a test holds; fvhyb unwraps a nested optional;
 * hbyfv maps to an optional and unwraps; iczsg pairs the value with a second optional one and
 * combines both; xnqxj falls back to a second optional value when there is none.
 */
using System;

namespace galnovex
{
	internal static class dkjoo
	{
		/// <summary>
		/// The value passed through map, or no value when the source holds none.
		/// </summary>
		public static rhmoy<TR> edrlu<T, TR>(this rhmoy<T> source, rbuys<T, TR> map)
		{
			if (!source.HasValue)
			{
				return rhmoy<TR>.tlfzp;
			}
			return new rhmoy<TR>(map(source.Value()));
		}

		/// <summary>
		/// The value when there is one and the test holds for it, otherwise no value.
		/// </summary>
		public static rhmoy<T> xofjz<T>(this rhmoy<T> source, rbuys<T, bool> test)
		{
			if (!source.HasValue || !test(source.Value()))
			{
				return rhmoy<T>.tlfzp;
			}
			return source;
		}

		/// <summary>
		/// The inner optional value, or no value when the outer one holds none.
		/// </summary>
		public static rhmoy<T> fvhyb<T>(this rhmoy<rhmoy<T>> source)
		{
			if (!source.HasValue)
			{
				return rhmoy<T>.tlfzp;
			}
			return source.Value();
		}

		/// <summary>
		/// The optional value map gives for the value, or no value when the source holds none.
		/// </summary>
		public static rhmoy<TR> hbyfv<T, TR>(this rhmoy<T> source, rbuys<T, rhmoy<TR>> map)
		{
			if (!source.HasValue)
			{
				return rhmoy<TR>.tlfzp;
			}
			return map(source.Value());
		}

		/// <summary>
		/// When the source holds a value and select gives a second value for it, the two combined
		/// through result; otherwise no value.
		/// </summary>
		public static rhmoy<TR> iczsg<T, T2, TR>(this rhmoy<T> source, rbuys<T, rhmoy<T2>> select, Func<T, T2, TR> result)
		{
			if (!source.HasValue)
			{
				return rhmoy<TR>.tlfzp;
			}
			T value = source.Value();
			rhmoy<T2> second = select(value);
			if (!second.HasValue)
			{
				return rhmoy<TR>.tlfzp;
			}
			return new rhmoy<TR>(result(value, second.Value()));
		}

		/// <summary>
		/// The source when it holds a value, otherwise fallback.
		/// </summary>
		public static rhmoy<T> xnqxj<T>(this rhmoy<T> source, rhmoy<T> fallback)
		{
			return source.HasValue ? source : fallback;
		}
	}
}
