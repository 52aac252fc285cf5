/*
 * File helpers: ovwmr opens a file for writing, creating it or replacing what it held.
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
	}
}
