/*
 * A read-record counter: htovh counts one more record read and returns the new count.
 */
namespace galnovex
{
	internal interface rvwbu : bnmqy
	{
		ulong htovh();
	}
}
