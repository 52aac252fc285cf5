using System;
using System.Globalization;

namespace Rebex.Internal
{
	/// <summary>
	/// Composite formatting for messages and text forms of values, in the current culture.
	/// </summary>
	internal static class StringExtension
	{
		/// <summary>
		/// Replaces the format items in <paramref name="format"/> with the text of <paramref name="args"/>.
		/// </summary>
		public static string Format(string format, params object[] args)
		{
			return string.Format(CultureInfo.CurrentCulture, format, args);
		}
	}
}
