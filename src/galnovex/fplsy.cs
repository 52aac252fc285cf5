/*
 * Produces an hgqze of a given capacity, and takes an hgqze item back.
 */
namespace galnovex
{
	internal interface fplsy<T0>
	{
		hgqze<T0> nuxkx(int capacity);

		void easvl(hgqze<T0> item);
	}
}
