/*
 * Supplies fixed version data for the "Networking" product: build 9147, version "7.0.9147", for
 * .NET Framework 4.6-4.8.
 */
using Rebex;

namespace galnovex
{
    internal static class AssemblyVersion {
        public static pljrc GetInfo() {
            return new pljrc (ukjvy.sefya, "Networking", 9147, "7.0.9147", ".NET Framework 4.6-4.8", dmbvv.epjfx);
        }
    }

}
