/*
 * Writes an alert into the packet as two bytes, cfeiv then ejfux, after checking that neither
 * argument is null.
 */
using System;

namespace galnovex
{
	internal class AlertWriter
	{
		public virtual void Write(ztsuh alert, ddacc rawPacket)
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
