/*
 * Adds to ysoxl one generic method that takes a node, a path string and a target.
 */
namespace galnovex
{
	internal interface aktju : ysoxl
	{
		zpfbe bvbvi<T>(zpfbe node, string path, T target);
	}
}
