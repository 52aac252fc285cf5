/*
 * Builds the dvtdd product descriptor for Tls, build 8865, targeting .NET Framework.
 */
namespace zhboo
{
    internal static class ProductInfoFactory
    {
        public static dvtdd Create() => new dvtdd(nbdbw.vjpyv, "Tls", 8865, "7.0.8865", ".NET Framework 4.6-4.8", kykzh.cbzgg);
    }
}
