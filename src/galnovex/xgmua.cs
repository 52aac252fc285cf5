/*
 * Magic numbers that open the EC key blobs; hzfwk (0) is the default for an unset value.
 */
namespace galnovex
{
	internal enum xgmua : int
	{
		hzfwk = 0,
		jmzct = 1162040064,
		opgbu = 1162038016,
		coibh = 1162036304,
		vijco = 1162036310,
		walfv = 1162038096,
		vozop = 1162038102,
		oromj = 1162036224,
		vxbfz = 4539211,
	}
}
