/*
 * Writes a xnlnt as its request context with a one-byte length, then its extensions.
 */
namespace galnovex
{
	internal class CertificateRequestSerializer : mhjfo<xnlnt>
	{
		protected override void mufvw(ddacc writer, xnlnt message)
		{
			writer.knwvg((byte)message.eublr.Length);
			nabgr.zdcua(writer, message.eublr);
			ltjvf(writer, message);
		}
	}
}
