/*
 * A source that hands its content to a callback chunk by chunk.
 */
namespace galnovex
{
	interface ubncv<T0>
	{
		void gfybm(System.Action<System.ArraySegment<T0>> p0);
	}
}
