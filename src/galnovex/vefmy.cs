/*
 * Exposes the count of records written so far (tanjb).
 */
namespace galnovex
{
	internal interface vefmy
	{
		ulong tanjb { get; }
	}
}
