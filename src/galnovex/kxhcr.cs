/*
 * A resource that can be released asynchronously.
 */
using System.Threading.Tasks;

namespace galnovex
{
	internal interface kxhcr
	{
		Task DisposeAsync();
	}
}
