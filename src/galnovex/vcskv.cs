/*
 * Writes an npdwn body in the order ppawh reads it: 2-byte oeund, lujtc (read back as 32 bytes),
 * byte-prefixed SessionIDEcho, 2-byte ccnrd, one byte sbhfs, then the extensions.
 */
namespace galnovex
{
	internal class vcskv : mhjfo<npdwn>
	{
		protected override void mufvw(ddacc packetStream, npdwn message)
		{
			packetStream.qisrb((ushort)message.oeund);
			nabgr.zdcua(packetStream, message.lujtc);
			packetStream.knwvg((byte)message.SessionIDEcho.Length);
			nabgr.zdcua(packetStream, message.SessionIDEcho);
			packetStream.qisrb(message.ccnrd);
			packetStream.knwvg(message.sbhfs);
			this.ltjvf(packetStream, message);
		}
	}
}
