/*
 * Exposes a single HashingAlgorithmId constant created by casting the integer 9.
 */
namespace zhboo
{
    internal static class HashAlgorithmIds
    {
        public const Rebex.Security.Cryptography.HashingAlgorithmId ExtraHashAlgorithm = (Rebex.Security.Cryptography.HashingAlgorithmId)0x9;
    }
}
