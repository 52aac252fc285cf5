/*
 * Heartbeat exchange states, from None at zero through Completed or Failed.
 */
namespace zhboo
{
    internal enum HeartbeatState
    {
        None = 0,
        Sent = 1,
        Received = 2,
        Completed = 3,
        Failed = 4
    }
}
