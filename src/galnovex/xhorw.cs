/*
 * The send step for application data records (mnmtc): writes the bytes a record request holds
 * after encoding to the lower-layer channel and hands the request on as the notification of the
 * send. mrdkr is the state the step threads from one record to the next; it keeps nothing.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal static class xhorw
	{
		public struct mrdkr
		{
		}

		public static Func<hriac, mrdkr, evwxl, Task<rwnod<mrdkr, yuvyt>>> mnmtc(kgcaa lowerLayerChannel, lmfev log)
		{
			if (lowerLayerChannel == null)
			{
				throw new ArgumentNullException("lowerLayerChannel");
			}
			if (log == null)
			{
				throw new ArgumentNullException("log");
			}
			return async (request, state, context) =>
			{
				twqcv<byte> record = request.zoeep;
				int sent = await lowerLayerChannel.SendAsync(record.xkhth).ConfigureAwait(false);
				if (oasry.bzpua(log, Rebex.LogLevel.Verbose))
				{
					log.okazy(Rebex.LogLevel.Verbose, "TLS", string.Format("Sent {0} bytes of TLS records.", sent));
				}
				return sycfb.rkstu<yuvyt, mrdkr>(state, request);
			};
		}
	}
}
