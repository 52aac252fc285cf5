/*
 * Common channel settings: switching blocking mode and attaching a monitor object.
 */
namespace galnovex
{
    interface IChannelBase
    {
        void SetBlocking(bool isBlocking);
        void SetMonitor(wtyes monitor);
    }
}
