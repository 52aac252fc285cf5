/*
 * Reads a wckqj as a 16-bit signature scheme, then a 16-bit length, then that many signature
 * bytes, the layout CertificateVerifySerializer writes.
 */
namespace galnovex
{
	internal class jhott : pqxus<wckqj>
	{
		public jhott(pidtv parent, mdwyw helper)
			: base(parent, helper)
		{
		}

		protected override wckqj mupqu(teddo reader, dqgwr context)
		{
			jhjqd signatureScheme = (jhjqd)reader.iefhy();
			ushort signatureLength = reader.iefhy();
			twqcv<byte> signature = reader.ftmwo(signatureLength);
			return new wckqj(context, signatureScheme, signature);
		}
	}
}
