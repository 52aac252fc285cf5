/*
 * Thin wrappers over the framework's OLE Automation conversions for currency and dates.
 */
using Rebex;

namespace galnovex
{
    internal static class OleAutomationConversions
    {
        /// <summary>
        /// The long holds the amount scaled by 10,000, so 12345 becomes 1.2345.
        /// </summary>
        public static decimal FromOACurrency(long value)
        {
            return decimal.FromOACurrency(value);
        }

        public static System.DateTime FromOADate(double value)
        {
            return System.DateTime.FromOADate(value);
        }

        /// <summary>
        /// Throws OverflowException when the amount does not fit the scaled long range.
        /// </summary>
        public static long ToOACurrency(decimal value)
        {
            return decimal.ToOACurrency(value);
        }

        public static double ToOADate(System.DateTime value)
        {
            return value.ToOADate();
        }
    }
}
