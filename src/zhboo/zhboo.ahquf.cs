/*
 * Derivation modes; ExtractAndExpand's value 3 equals Extract (1) OR Expand (2).
 */
namespace zhboo
{
    internal enum KeyDerivationMode
    {
        Extract = 1,
        Expand = 2,
        ExtractAndExpand = 3
    }
}
