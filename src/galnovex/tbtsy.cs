/*
 * Writes an alert into the packet as two bytes, cfeiv then ejfux, after checking that neither
 * argument is null.
 */
using System;

namespace galnovex
{
	internal class tbtsy
	{
		public virtual void wnsjb(ztsuh alert, ddacc rawPacket)
		{
			if (alert == null)
			{
				throw new ArgumentNullException("alert");
			}
			if (rawPacket == null)
			{
				throw new ArgumentNullException("rawPacket");
			}
			rawPacket.knwvg((byte)alert.cfeiv);
			rawPacket.knwvg((byte)alert.ejfux);
		}
	}
}
