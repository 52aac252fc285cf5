/*
 * DH exchange states: Initial at zero, then Sent and Received.
 */
namespace zhboo
{
    internal enum DhState
    {
        Initial = 0,
        Sent = 1,
        Received = 2
    }
}
