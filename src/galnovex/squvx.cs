/*
 * Permission mode bits of a file system item, as FileItemSnapshot keeps them.
 * jmokt is 1 + 2 + 4 + 32 + 512 + 1024 = 1575, the union of every other flag. Adding a flag
 * here leaves jmokt unchanged unless it is updated too.
 */
namespace galnovex
{
	[System.Flags]
	enum squvx : int
	{
		dsljj = 1,
		sgxxx = 2,
		sfzcj = 4,
		lzvzm = 32,
		exlyv = 512,
		boibh = 1024,
		/// <summary>
		/// Equals dsljj | sgxxx | sfzcj | lzvzm | exlyv | boibh.
		/// </summary>
		jmokt = 1575,
	}
}
