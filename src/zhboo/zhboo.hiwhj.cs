/*
 * Psk mode states, from None (0) through Ignored (4).
 */
namespace zhboo
{
    internal enum PskModeState
    {
        None = 0,
        Offered = 1,
        Accepted = 2,
        Rejected = 0x3,
        Ignored = 4
    }
}
