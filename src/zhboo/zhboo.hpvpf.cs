/*
 * Connection lifecycle stages in ascending order, from Created (0) to Closed (6).
 */
namespace zhboo
{
    internal enum ConnectionStage
    {
        Created = 0,
        Connecting = 1,
        Connected = 2,
        Negotiating = 3,
        Ready = 4,
        Closing = 5,
        Closed = 6
    }
}
