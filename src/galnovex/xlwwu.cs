namespace galnovex
{
	/// <summary>
	/// The type is ushort, so values are limited to 0 to 65535. vvevs (0) is what default(xlwwu)
	/// yields.
	/// </summary>
	internal enum xlwwu : ushort
	{
		vvevs = 0,
		fchgn = 23,
		tgfvz = 24,
		agjza = 25,
		vdmqx = 29,
		tcfpg = 30,
		ymbmw = 256,
		qqnbk = 257,
		mlnny = 258,
		kjtfi = 259,
		tpqjx = 260,
	}
}
