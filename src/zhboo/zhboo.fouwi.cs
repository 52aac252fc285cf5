/*
 * Flags over twelve single bits, with a gap between Flag1024 and Flag32768. The Combination
 * members are shortcuts; for example, Combination3 is 0x1 | 0x20 | 0x40, which equals 0x61.
 */
namespace zhboo
{
    [System.Flags()]
    internal enum QualifiedAlgorithmFlags
    {
        Flag1 = 0x1,
        Flag2 = 0x2,
        Flag4 = 0x4,
        Flag8 = 0x8,
        Flag16 = 0x10,
        Flag32 = 0x20,
        Flag64 = 0x40,
        Flag128 = 0x80,
        Flag256 = 0x100,
        Flag512 = 0x200,
        Flag1024 = 0x400,
        Flag32768 = 0x8000,
        Combination1 = Flag1 | Flag32,
        Combination2 = Flag1 | Flag64,
        Combination3 = Flag1 | Flag32 | Flag64,
        Combination4 = Flag1 | Flag64 | Flag128,
        Combination5 = Flag4 | Flag8 | Flag16 | Flag1024
    }
}
