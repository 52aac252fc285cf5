namespace galnovex
{
	internal enum gmumz
	{
		/// <summary>
		/// Sparse integer codes from 2 up to 267. The values in between that have no name are not
		/// members.
		/// </summary>
		thmcd = 2,
		fpsii,
		gbcng = 5,
		mrpad,
		qpwol = 18,
		dghqf = 25,
		xcbjq = 29,
		xfjjr,
		xjqgb = 32,
		odcij = 39,
		gkefr = 80,
		cpase = 87,
		zkjot = 110,
		tifpg = 112,
		kdkkz = 123,
		pxwvw = 145,
		hzmgu = 183,
		zstms = 206,
		xxrnn = 267
	}
}
