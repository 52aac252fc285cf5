/*
 * Enumerator positions: before the first item, on an item, or past the end.
 */
namespace zhboo
{
    internal enum EnumeratorState
    {
        BeforeStart = 0,
        Current = 1,
        Ended = 2
    }
}
