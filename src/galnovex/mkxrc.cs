/*
 * File helpers: ovwmr opens a file for writing, creating it or replacing what it held; iggpf gives
 * the path of the local file behind a stream, or null when there is none.
 */
using System.IO;

namespace galnovex
{
	internal static class mkxrc
	{
		public static Stream ovwmr(string path)
		{
			return new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
		}

		public static string iggpf(Stream stream)
		{
			FileStream file = stream as FileStream;
			return file != null ? file.Name : null;
		}
	}
}
