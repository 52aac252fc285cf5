namespace galnovex
{
	/// <summary>
	/// hetgj (0) is the default. The other values are sparse, so a byte cast into this type may not
	/// match any name.
	/// </summary>
	internal enum mdqmh : byte
	{
		hetgj = 0,
		rcarf = 10,
		xvbjm = 20,
		vrsrf = 21,
		uzwao = 22,
		vbplu = 30,
		wjczb = 40,
		jocgl = 41,
		wzdxw = 42,
		yyoyd = 43,
		erdmu = 44,
		owjtq = 45,
		hvmfd = 46,
		jaeaq = 47,
		lrcrj = 48,
		vpomi = 49,
		gcsto = 50,
		pslap = 51,
		mumbh = 60,
		zsqqm = 70,
		bqezn = 71,
		uempx = 80,
		/// <summary>internal_error, under the name the TLS 1.3 socket's setup errors use.</summary>
		Devyp = uempx,
		oomcj = 90,
		cyyoc = 100,
	}
}
