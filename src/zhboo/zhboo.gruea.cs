/*
 * Resumption flags: None sets no bits, and Enabled is the single bit 0x1.
 */
namespace zhboo
{
    [System.Flags()]
    internal enum ResumptionFlags
    {
        None = 0x0,
        Enabled = 0x1
    }
}
