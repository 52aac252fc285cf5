/*
 * Exposes one unsigned 64-bit value through a read-only property.
 */
namespace galnovex
{
	internal interface bnmqy
	{
		ulong bcspl { get; }
	}
}
