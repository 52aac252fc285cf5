/*
 * Writes an abpwo body as its uwlxq bytes alone.
 */
namespace galnovex
{
	internal class rvprx : mhjfo<abpwo>
	{
		protected override void mufvw(ddacc packetStream, abpwo message)
		{
			nabgr.zdcua(packetStream, message.uwlxq);
		}
	}
}
