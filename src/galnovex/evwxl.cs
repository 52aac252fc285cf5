/*
 * Exposes an id, a name, a log, an ewqgn and a flag. One method takes matching arguments plus a
 * size and a callback, and three others take no arguments.
 */
namespace galnovex
{
	internal interface evwxl
	{
		int kqsgp { get; }

		string xkxkh { get; }

		lmfev hnhfx { get; }

		ewqgn xmbxg { get; }

		bool ltbds { get; }

		void scdbd();

		void fgdaz(int id, string name, ewqgn operation, bool flag, lmfev bufferManager, int size, taryn<olezt> callback);

		int mrnkt();

		int ezgsh();
	}
}
