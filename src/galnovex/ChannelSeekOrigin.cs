/*
 * Selects the reference point from which a channel seek offset is measured.
 */
namespace galnovex
{
    enum ChannelSeekOrigin
    {
        Begin,
        Current,
        End,
    }
}
