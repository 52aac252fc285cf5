/*
 * Five-member enumeration with the default values zero through four.
 */
namespace galnovex
{
	internal enum gggjg
	{
		iatbg,
		mqnpw,
		ydidk,
		tlxeu,
		uplwd
	}
}
