/*
 * Six single-bit flags; All ORs them together, giving 0x627.
 */
namespace zhboo
{
    [System.Flags()]
    internal enum ProtocolFlags
    {
        Flag1 = 0x1,
        Flag2 = 0x2,
        Flag4 = 0x4,
        Flag32 = 0x20,
        Flag512 = 0x200,
        Flag1024 = 0x400,
        All = Flag1 | Flag2 | Flag4 | Flag32 | Flag512 | Flag1024
    }
}
