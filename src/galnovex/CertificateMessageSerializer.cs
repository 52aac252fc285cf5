/*
 * Writes a jlsbz as a request context with a one-byte length, then the entry list length, then
 * each entry's data length, data and extensions. mylhk reads back this same layout.
 */
namespace galnovex
{
	internal class CertificateMessageSerializer : mhjfo<jlsbz>
	{
		protected override void mufvw(ddacc writer, jlsbz message)
		{
			writer.knwvg((byte)message.ivutj.Length);
			nabgr.zdcua(writer, message.ivutj);
			nabgr.eltkf(writer, (hmjek)taosk.kmgcj(message.easzp));
			using (twqcv<rnyyq>.czoeb enumerator = message.easzp.innkr())
			{
				while (enumerator.MoveNext())
				{
					rnyyq current = enumerator.Current;
					twqcv<byte> certificateData = current.dtynb();
					nabgr.eltkf(writer, (hmjek)certificateData.Length);
					nabgr.zdcua(writer, certificateData);
					ltjvf(writer, current.wfiyl);
				}
			}
		}
	}
}
