/*
 * Early data states: None at zero, then Offered, then Accepted.
 */
namespace zhboo
{
    internal enum EarlyDataState
    {
        None = 0,
        Offered = 1,
        Accepted = 2
    }
}
