/*
 * Handler contract that takes one ddacc argument object.
 */
using Rebex.Net;

namespace galnovex
{
	internal interface dfzrh
	{
		void eecba(ddacc args);
	}
}
