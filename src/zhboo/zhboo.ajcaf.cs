/*
 * Six areas an alert can be attributed to, with None at zero.
 */
namespace zhboo
{
    internal enum AlertArea
    {
        None = 0,
        Handshake = 1,
        Record = 2,
        Application = 3,
        Certificate = 4,
        Other = 5
    }
}
