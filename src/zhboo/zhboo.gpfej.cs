/*
 * Stream-like protocol offering Receive, Send, Flush, and a Transfer into an rqbad target.
 */
namespace zhboo
{
    internal interface IProtocol : znrux
    {
        int Receive(byte[] buffer, int offset, int count);
        void Send(byte[] buffer, int offset, int count);
        long Transfer(rqbad target, long length);
        void Flush();
    }
}
