using System;
using System.Globalization;
using System.Text;

namespace galnovex
{
	/// <summary>
	/// StringBuilder helpers that format with the invariant culture.
	/// </summary>
	internal static class wngmd
	{
		/// <summary>
		/// Appends arg formatted by format, using the invariant culture.
		/// </summary>
		public static StringBuilder etnnp(StringBuilder builder, string format, object arg)
		{
			return builder.AppendFormat(CultureInfo.InvariantCulture, format, arg);
		}

		/// <summary>
		/// Appends value, formatted with the invariant culture where it can be.
		/// </summary>
		public static StringBuilder xsjsp(StringBuilder builder, object value)
		{
			IFormattable formattable = value as IFormattable;
			if (formattable != null)
			{
				return builder.Append(formattable.ToString(null, CultureInfo.InvariantCulture));
			}
			return builder.Append(value);
		}
	}
}
