/*
 * ClientHello progress states: None, Received, then Processed, valued 0 to 2.
 */
namespace zhboo
{
    internal enum ClientHelloState
    {
        None = 0,
        Received = 1,
        Processed = 2
    }
}
