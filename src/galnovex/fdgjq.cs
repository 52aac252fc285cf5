/*
 * Two-member enumeration with the default values zero and one.
 */
namespace galnovex
{
	internal enum fdgjq
	{
		kyvix,
		akvve
	}
}
