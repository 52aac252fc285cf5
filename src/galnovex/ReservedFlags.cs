/*
 * Byte-sized flag set that defines only None, equal to zero.
 */
namespace galnovex
{
    enum ReservedFlags : byte
    {
        None = 0,
    }
}
