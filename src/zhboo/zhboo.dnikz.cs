/*
 * Lets a caller register an action that receives ArraySegment<T> data.
 */
namespace zhboo
{
    internal interface IDataHandlerRegistration<T>
    {
        void SetHandler(System.Action<System.ArraySegment<T>> handler);
    }
}
