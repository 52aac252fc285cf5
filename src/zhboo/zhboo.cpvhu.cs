/*
 * A socket that can be disposed asynchronously by awaiting the returned Task.
 */
namespace zhboo
{
    internal interface IAsyncDisposableSocket
    {
        System.Threading.Tasks.Task DisposeAsync();
    }
}
