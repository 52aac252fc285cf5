/*
 * Gets and stores objects by string key.
 */
using System.Resources;

namespace galnovex
{
	internal interface dyzux
	{
		object frnoh(string key);

		void vthwl(string key, object value);
	}
}
