/*
 * Reads a nimti whose body is only extensions, the same layout EncryptedExtensionsSerializer
 * writes.
 */
namespace galnovex
{
	internal class ipgyc : pqxus<nimti>
	{
		public ipgyc(pidtv parent, mdwyw helper)
			: base(parent, helper)
		{
		}

		protected override nimti mupqu(teddo reader, dqgwr context)
		{
			vtijz extensions = mjjqz(reader, context);
			return new nimti(context, extensions);
		}
	}
}
