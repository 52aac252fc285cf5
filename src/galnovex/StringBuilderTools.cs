/*
 * Extension methods that append formatted text to a StringBuilder using the invariant culture, so
 * numbers and dates render the same whatever the current thread culture is; each throws
 * ArgumentNullException for a null builder.
 */
using System;
using System.Globalization;
using System.Text;

namespace galnovex {
	internal static class StringBuilderTools {
		public static void AppendFormatInvariant(this StringBuilder builder, string format, object arg0) {
			if (builder == null) {
				throw new ArgumentNullException("builder");
			}
			builder.AppendFormat(CultureInfo.InvariantCulture, format, arg0);
		}

		public static void AppendFormatInvariant(this StringBuilder builder, string format, object arg0, object arg1) {
			if (builder == null) {
				throw new ArgumentNullException("builder");
			}
			builder.AppendFormat(CultureInfo.InvariantCulture, format, arg0, arg1);
		}

		public static void AppendFormatInvariant(this StringBuilder builder, string format, params object[] args) {
			if (builder == null) {
				throw new ArgumentNullException("builder");
			}
			builder.AppendFormat(CultureInfo.InvariantCulture, format, args);
		}

		public static void AppendInvariant(this StringBuilder builder, object value) {
			// Goes through the one-argument overload so the null check and invariant formatting
			// apply here as well.
			AppendFormatInvariant(builder, "{0}", value);
		}
	}
}
