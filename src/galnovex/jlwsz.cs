/*
 * Wraps rented arrays or a pooled stream as lrkik leases whose release callback hands the storage
 * back to its pool. Concat and ConcatSlice copy several arrays into one buffer from
 * qbjsu<T>.lsrtl. The Rent overloads take a buffer of the requested length from a given pool or
 * that shared one.
 */
using System;
using System.Linq;

#pragma warning disable 693
#pragma warning disable 1591

namespace galnovex
{
	internal static class jlwsz
	{
		public static lrkik<ArraySegment<T>> Concat<T>(params T[][] arrays)
		{
			var x = Combine(arrays);
			return zkrbj<T>(x.Item1, 0, x.Item2, qbjsu<T>.lsrtl);
		}

		public static lrkik<twqcv<T>> ConcatSlice<T>(params T[][] arrays)
		{
			var x = Combine(arrays);
			return WrapSlice<T>(x.Item1, 0, x.Item2, qbjsu<T>.lsrtl);
		}

		public static lrkik<ArraySegment<T>> RentSegment<T>(int length)
		{
			return jmynr<T>(qbjsu<T>.lsrtl, length);
		}

		public static lrkik<ArraySegment<T>> jmynr<T>(this qbjsu<T> pool, int length)
		{
			var p = pool.drslp(length);

			return zkrbj(p, 0, length, pool);
		}

		public static lrkik<twqcv<T>> RentSlice<T>(int length)
		{
			return RentSlice<T>(qbjsu<T>.lsrtl, length);
		}

		public static lrkik<twqcv<T>> RentSlice<T>(this qbjsu<T> pool, int length)
		{
			var p = pool.drslp(length);

			return WrapSlice(p, 0, length, pool);
		}

		public static lrkik<ArraySegment<T>> zkrbj<T>(T[] array, int offset, int count, qbjsu<T> pool)
		{
			// Releases through the segment's Array, so the whole rented array goes back, not just
			// the counted part.
			return new lrkik<ArraySegment<T>>(new ArraySegment<T>(array, offset, count), _ => { pool.ktqav(_.Array, false); });
		}

		public static lrkik<ArraySegment<byte>> WrapStream(xizjd stream, ObjectPool<xizjd> pool)
		{
			return new lrkik<ArraySegment<byte>>(
				 new ArraySegment<byte>(stream.GetBuffer(), 0, (int)stream.Length),
				 _ => { pool.Return(stream); });
		}

		public static lrkik<twqcv<T>> WrapSlice<T>(T[] array, int offset, int count, qbjsu<T> pool)
		{
			return new lrkik<twqcv<T>>(new twqcv<T>(array, offset, count), _ => { pool.ktqav(_.yqnzg, false); });
		}

		static Tuple<T[], int> Combine<T>(params T[][] arrays)
		{
			// Arrays of lengths 3 and 5 give m = 8, and the copies land at offsets 0 and 3. The
			// count returned is m, not the rented array's length.
			int m = arrays.Sum(_ => _.Length);
			T[] p = qbjsu<T>.lsrtl.drslp(m);

			int i = 0;
			foreach (var e in arrays)
			{
				Array.Copy(e, 0, p, i, e.Length);
				i += e.Length;
			}

			return Tuple.Create(p, m);
		}
	}
}
#pragma warning restore 693
#pragma warning restore 1591
