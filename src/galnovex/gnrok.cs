/*
 * Sparse unsigned 16-bit codes. The runs 13 to 16, 18 to 21, 41 to 45 and 47 to 51 are
 * consecutive.
 */
namespace galnovex
{
	internal enum gnrok : ushort
	{
		mvkvg,
		rgeby,
		reeox = 5,
		qxqkn = 10,
		tbrvj = 13,
		kfiph,
		cokni,
		ppsye,
		zitmi = 18,
		inbum,
		kajgd,
		lrthe,
		sbkss = 41,
		ilytr,
		vnoen,
		gbeum,
		besde,
		nupbl = 47,
		htjey,
		rlrfh,
		aaxza,
		poyoi
	}
}
