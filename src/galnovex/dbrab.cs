using System;

namespace galnovex
{
	/// <summary>
	/// Builds argument exceptions.
	/// </summary>
	internal static class dbrab
	{
		/// <summary>
		/// Returns an exception for an argument whose value lies outside the accepted range; the caller throws it.
		/// </summary>
		public static ArgumentOutOfRangeException jsxtt(string paramName, object actualValue, string message)
		{
			return new ArgumentOutOfRangeException(paramName, actualValue, message);
		}
	}
}
