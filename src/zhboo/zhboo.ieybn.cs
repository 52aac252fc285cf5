/*
 * Fixed 32-bit tag values; None is zero and Tag8 is the smallest nonzero value.
 */
namespace zhboo
{
    internal enum BlobTag
    {
        None = 0x0,
        Tag1 = 0x45435300,
        Tag2 = 0x45434B00,
        Tag3 = 0x45434450,
        Tag4 = 0x45434456,
        Tag5 = 0x45434B50,
        Tag6 = 0x45434B56,
        Tag7 = 0x45434400,
        Tag8 = 0x45434B
    }
}
