/*
 * Compression method of the hello messages: atsss is none (0), gqufv is deflate (1).
 */
namespace galnovex
{
	internal enum xtmad : byte
	{
		atsss = 0,
		gqufv = 1,
	}
}
