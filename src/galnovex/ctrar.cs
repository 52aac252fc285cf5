/*
 * Five-member enumeration with the default values zero through four.
 */
namespace galnovex
{
	internal enum ctrar
	{
		zthhi,
		zmlih,
		autap,
		avuqn,
		ckhwa
	}
}
