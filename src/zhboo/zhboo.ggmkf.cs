/*
 * ALPN states; the values jump from 2 to 4, leaving 3 unnamed.
 */
namespace zhboo
{
    internal enum AlpnState
    {
        None = 0,
        Offered = 1,
        Selected = 2,
        Rejected = 0x4,
        Ignored = 0x5,
        Failed = 0x6
    }
}
