/*
 * Delegate that asynchronously produces a jvyll for a given target endpoint.
 */
using System.Net;
using System.Threading.Tasks;

namespace galnovex
{
	internal delegate Task<jvyll> arlfj(EndPoint targetEndPoint);
}
