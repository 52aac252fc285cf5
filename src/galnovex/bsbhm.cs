/*
 * An open CNG algorithm provider, opened by algorithm name when created. Its native handle is
 * taken out by an explicit conversion to kfisz.pulfo.
 */
using System.Security;

namespace galnovex
{
	[SecuritySafeCritical]
	internal sealed class bsbhm
	{
		private readonly kfisz.pulfo handle;

		public bsbhm(string algorithmName)
		{
			kfisz.lpnbs(kfisz.BCryptOpenAlgorithmProvider(out handle, algorithmName, null, 0));
		}

		public static explicit operator kfisz.pulfo(bsbhm provider)
		{
			return provider.handle;
		}
	}
}
