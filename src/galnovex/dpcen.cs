/*
 * Generic delegate that maps a key of type T0 to a result of type T1.
 */
namespace galnovex
{
	internal delegate T1 dpcen<T0, T1>(T0 key);
}
