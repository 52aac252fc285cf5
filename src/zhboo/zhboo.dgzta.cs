/*
 * Read-only access to a collection by position, plus its element Count.
 */
namespace zhboo
{
    internal interface IIndexedCollection<T>
    {
        T this[int index] { get; }
        int Count { get; }
    }
}
