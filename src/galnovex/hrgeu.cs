/*
 * Reads a xnlnt as the reverse of CertificateRequestSerializer: a request context with a one-byte
 * length, then the extensions through mjjqz.
 */
namespace galnovex
{
	internal class hrgeu : pqxus<xnlnt>
	{
		public hrgeu(pidtv parent, mdwyw helper)
			: base(parent, helper)
		{
		}

		protected override xnlnt mupqu(teddo reader, dqgwr context)
		{
			byte contextLength = reader.pdokr();
			twqcv<byte> requestContext = reader.ftmwo(contextLength);
			vtijz extensions = mjjqz(reader, context);
			return new xnlnt(context, requestContext, extensions);
		}
	}
}
