/*
 * A write-record counter: jwxfp counts one more record written and returns the new count.
 */
namespace galnovex
{
	internal interface tfblb : vefmy
	{
		ulong jwxfp();
	}
}
