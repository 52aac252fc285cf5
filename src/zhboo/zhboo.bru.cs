/*
 * Thirteen single-bit flags plus masks. MaskA and MaskB both include bits above Flag4096 that have
 * no name of their own, and All sets every bit except the sign bit.
 */
namespace zhboo
{
    [System.Flags()]
    internal enum ChannelFlags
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
        Flag2048 = 0x800,
        Flag4096 = 0x1000,
        MaskA = 0xF000B0,
        MaskB = 0xF000038,
        All = 0x7fffffff
    }
}
