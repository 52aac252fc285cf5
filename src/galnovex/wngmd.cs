using System.Globalization;
using System.Text;

namespace galnovex
{
	/// <summary>
	/// Culture-independent text building.
	/// </summary>
	internal static class wngmd
	{
		/// <summary>
		/// Appends the formatted value, formatted with the invariant culture.
		/// </summary>
		public static StringBuilder etnnp(StringBuilder builder, string format, object arg0)
		{
			return builder.AppendFormat(CultureInfo.InvariantCulture, format, arg0);
		}
	}
}
