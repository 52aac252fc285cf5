/*
 * Reader over protocol data: a data length, a read position and big-endian reads of integers,
 * byte runs, length-prefixed blocks, strings and mpints, plus access to the underlying view.
 */
namespace galnovex
{
	internal interface teddo : System.IDisposable
	{
		int eyniv { get; }

		int aqqzp { get; set; }

		void mbtyp(int p0);

		byte pdokr();

		void rpxrz(byte[] p0, int p1, int p2);

		byte[] lwyaf(int p0);

		twqcv<byte> ftmwo(int p0);

		byte[] floef();

		bool avpgq();

		long kcrfb();

		ulong nbqnb();

		int kraab();

		uint upnce();

		short ntxgb();

		ushort iefhy();

		byte[] kwvsu();

		string lhekn();

		string mgylp();

		string[] fjsnf();

		byte[] kipwq();

		string puwej();

		twqcv<byte> wncdr();

		twqcv<byte> svdjs();

		twqcv<byte> ftcwd(twqcv<byte> p0);
	}
}
