/*
 * Three-member enumeration with the default values zero through two.
 */
namespace galnovex
{
	internal enum gmmpp
	{
		jhghh,
		sjxnj,
		ypwum
	}
}
