/*
 * Bit flags that combine with OR; None (zero) means no bit set.
 */
namespace zhboo
{
    [System.Flags()]
    internal enum KeyMaterialDeriverFlags
    {
        None = 0x0,
        Flag1 = 0x1,
        Flag2 = 0x2,
        Flag4 = 0x4
    }
}
