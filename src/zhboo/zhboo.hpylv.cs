/*
 * Asynchronous handler that processes a ucmwe context and returns a Task.
 */
namespace zhboo
{
    internal interface IAsyncHandler
    {
        System.Threading.Tasks.Task HandleAsync(ucmwe context);
    }
}
