namespace galnovex
{
	internal class CertificateVerifySerializer : mhjfo<wckqj>
	{
		protected override void mufvw(ddacc writer, wckqj message)
		{
			// Writes the mirror image of jhott.
			writer.qisrb((ushort)message.mmflm);
			writer.qisrb((ushort)message.xsxtp.Length);
			nabgr.zdcua(writer, message.xsxtp);
		}
	}
}
