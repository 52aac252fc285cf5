/*
 * Helpers on optional values (rhmoy): edrlu maps the value, when there is one, to an optional
 * value of another type.
 */
namespace galnovex
{
	internal static class dkjoo
	{
		/// <summary>
		/// The value passed through map, or no value when the source holds none.
		/// </summary>
		public static rhmoy<TR> edrlu<T, TR>(rhmoy<T> source, rbuys<T, TR> map)
		{
			if (!source.hwmbj)
			{
				return rhmoy<TR>.tlfzp;
			}
			return new rhmoy<TR>(map(source.ybkkv()));
		}
	}
}
