/*
 * Performer progress: Initial at zero, then KeyShareSent, then Completed.
 */
namespace zhboo
{
    internal enum PerformerState
    {
        Initial = 0,
        KeyShareSent = 1,
        Completed = 2
    }
}
