/*
 * Operation states from Unknown (-1) to Disposed (6); no member has value 4.
 */
namespace zhboo
{
    internal enum OperationState
    {
        Unknown = -1,
        None = 0,
        Started = 1,
        Running = 2,
        Completed = 3,
        Aborted = 5,
        Disposed = 6
    }
}
