/*
 * Base of the certificate providers a handshake calls with the certificate choice for a requested
 * server name.
 */
namespace galnovex
{
	internal abstract class fqlyk : fzgyy
	{
		public abstract void yqzwt(nelnu target);
	}
}
