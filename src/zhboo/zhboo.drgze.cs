/*
 * Disposable secure channel with async operations. It runs a handshake whose result wraps a
 * TlsVersion, sends and receives over byte segments (each returning an int), flushes, and shuts
 * down through StartShutdown or ShutdownAsync.
 */
namespace zhboo
{
    internal interface ISecureChannel : oprox, uicuo, System.IDisposable, IAsyncDisposableSocket
    {
        // Methods

        /// <summary>
        /// Starts the shutdown process.
        /// </summary>
        System.Threading.Tasks.Task StartShutdown();

        System.Threading.Tasks.Task<int> ReceiveAsync(System.ArraySegment<byte> buffer);

        System.Threading.Tasks.Task<int> SendAsync(System.ArraySegment<byte> buffer);

        System.Threading.Tasks.Task ShutdownAsync();

        System.Threading.Tasks.Task<shsag<Rebex.Net.TlsVersion>> HandshakeAsync();

        System.Threading.Tasks.Task FlushAsync();
    }
}
