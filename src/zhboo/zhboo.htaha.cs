/*
 * Delegate that creates a pxxiu for a remote endpoint, given a cancellation token.
 */
namespace zhboo
{
    internal delegate pxxiu ConnectionFactory(System.Net.EndPoint remoteEndPoint, System.Threading.CancellationToken ct);
}
