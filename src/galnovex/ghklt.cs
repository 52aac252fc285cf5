/*
 * Value type that groups four int fields.
 */
namespace galnovex
{
	internal struct ghklt
	{
		public int pmkdm;

		public int iqqza;

		public int uftbe;

		public int cebln;
	}
}
