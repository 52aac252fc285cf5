/*
 * Provides a single shared fzgyy that selects the default chain by copying wpmhi into hgcdn, and
 * throws on a null argument.
 */
namespace galnovex
{
	internal class vyhnq : fzgyy
	{
		public static readonly vyhnq fakcz = new vyhnq();

		private vyhnq()
		{
		}

		void fzgyy.yqzwt(nelnu info)
		{
			if (info == null)
			{
				throw new System.ArgumentNullException("info");
			}
			info.hgcdn = info.wpmhi;
		}
	}
}
