/*
 * Ephemeral DH states: Initial at zero, then Sent and Received.
 */
namespace zhboo
{
    internal enum EphemeralDhState
    {
        Initial = 0,
        Sent = 1,
        Received = 2
    }
}
