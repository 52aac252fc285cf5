/*
 * Factory of ajaat values: one item, an array, or the empty value.
 */
namespace galnovex
{
	internal struct zeayk
	{
		public static ajaat<T> FromItem<T>(T item)
		{
			return new ajaat<T>(item);
		}

		public static ajaat<T> FromArray<T>(T[] items)
		{
			return new ajaat<T>(items);
		}

		/// <summary>
		/// Returns the default struct, so no item or array is stored and kind keeps its default
		/// value.
		/// </summary>
		public static ajaat<T> dbkll<T>()
		{
			return default(ajaat<T>);
		}
	}
}
