/*
 * Writes an mzzbc body as a single byte from qjtnm.
 */
namespace galnovex
{
	internal class dcsee : mhjfo<mzzbc>
	{
		protected override void mufvw(ddacc packetStream, mzzbc message)
		{
			packetStream.knwvg((byte)message.qjtnm);
		}
	}
}
