/*
 * Writes an fdfkn body in the order pakge reads it: two values, a byte-prefixed ycppf, a
 * ushort-prefixed atwhg, then the extensions.
 */
namespace galnovex
{
	internal class ndzul : mhjfo<fdfkn>
	{
		protected override void mufvw(ddacc packetStream, fdfkn message)
		{
			packetStream.pngmp(message.hevdw);
			packetStream.pngmp(message.ucump);
			packetStream.knwvg((byte)message.ycppf.Length);
			nabgr.zdcua(packetStream, message.ycppf);
			packetStream.qisrb((ushort)message.atwhg.Length);
			nabgr.zdcua(packetStream, message.atwhg);
			this.ltjvf(packetStream, message);
		}
	}
}
