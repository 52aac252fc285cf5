/*
 * Heartbeat constants: a reserved length of 15 and a minimum padding length of 16.
 */
namespace zhboo
{
    internal static class HeartbeatConstants
    {
        internal const int ReservedLength = 15;
        internal const int MinimumPaddingLength = 16;
    }
}
