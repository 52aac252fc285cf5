/*
 * Exposes one read-only boolean property.
 */
namespace galnovex
{
	internal interface gmjbv
	{
		bool whtpr { get; }
	}
}
