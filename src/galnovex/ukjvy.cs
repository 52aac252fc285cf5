/*
 * Product flags, one bit per product; product information names its product with one of them.
 */
namespace galnovex
{
	/// <summary>
	/// Each member is a single bit. Bits 32768 and 16777216 have no name, so a value containing
	/// them prints as a number from ToString.
	/// </summary>
	[System.Flags]
	internal enum ukjvy : int
	{
		qvaxi = 1,
		bhazx = 2,
		wwosj = 4,
		zenni = 8,
		zbiqc = 16,
		sxajr = 32,
		fvxvd = 64,
		sefya = 128,
		rgqhe = 256,
		dqcpe = 512,
		scgfn = 1024,
		wjeuo = 2048,
		baqta = 4096,
		vdpab = 8192,
		emyou = 16384,
		jiiid = 65536,
		xcubc = 131072,
		qgyjd = 262144,
		zrpgg = 524288,
		qluos = 1048576,
		hfaod = 2097152,
		lzxql = 4194304,
		erzwl = 8388608,
		ukzsh = 33554432,
		qaqvq = 67108864,
	}
}
