/*
 * Server handshake state rwrpu (failed): entered through the factory's vpnpt from the state that
 * failed; it adds nothing to wvnxt, so every message gets the base rejection.
 */
namespace galnovex
{
	internal class rwrpu : wvnxt
	{
		public rwrpu(aegoi factory, dhicd serializer, wvnxt previousState)
			: base(factory, serializer, previousState, zfcqq.rwrpu)
		{
		}
	}
}
