/*
 * Gives ToString of any object, or "<Null>" for null.
 */
namespace galnovex
{
	internal static class rdjbo
	{
		public static string epkae(this object obj)
		{
			if (obj != null)
			{
				return obj.ToString();
			}
			return "<Null>";
		}
	}
}
