/*
 * The kind of a channel operation: kuaom a read, heitg a write, eaokf a deferred one (see
 * xkrru), drrtx none. pdexh also reports through it which direction reached its record
 * limit.
 */
namespace galnovex
{
	internal enum qltvh : int
	{
		drrtx = 0,
		kuaom = 1,
		heitg = 2,
		eaokf = 3,
	}
}
