/*
 * Three-member enumeration whose members take the default values zero, one and two.
 */
namespace galnovex
{
	internal enum bxyqu
	{
		vdchh,
		hlnrs,
		eshsh
	}
}
