/*
 * Heartbeat message types stored as bytes: None 0, Request 1, Response 2.
 */
namespace zhboo
{
    internal enum HeartbeatMessageType : byte
    {
        None = 0x0,
        Request = 0x1,
        Response = 0x2
    }
}
