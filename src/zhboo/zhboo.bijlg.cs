namespace zhboo
{
    /// <summary>
    /// An asynchronous operation on a segment of data.
    /// </summary>
    internal delegate System.Threading.Tasks.Task<int> SegmentOperation<T>(System.ArraySegment<T> segment);
}
