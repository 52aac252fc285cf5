/*
 * Declares one asynchronous operation that takes a callback object and returns a task.
 */
namespace galnovex
{
    using System.Threading.Tasks;

    interface IAsyncRunner
    {
        Task RunAsync(qinkx stateCallback);
    }
}
