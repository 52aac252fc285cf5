/*
 * Turns a DecompressionMethods flag set into a comma-separated list by keeping each supported
 * method whose flag is set, in table order; GZip with Deflate yields "gzip, deflate" and a set
 * with neither flag yields an empty string.
 */
using System;
using System.Linq;
using System.Net;

namespace galnovex
{
    internal static class DecompressionMethodsExtensions
    {
        /// <summary>
        /// Specifies the types of decompression supported.
        /// </summary>
        private static Tuple<DecompressionMethods, string>[] supportedMethods = new[]
        {
            new Tuple<DecompressionMethods, String>(DecompressionMethods.GZip, "gzip"),
            new Tuple<DecompressionMethods, String>(DecompressionMethods.Deflate, "deflate"),
        };

        public static string ToHeaderValue(this DecompressionMethods methods)
        {
            return string.Join(", ",
                supportedMethods
                    .Where(x => methods.HasFlag(x.Item1))
                    .Select(x => x.Item2)
                    .ToArray());
        }
    }
}
