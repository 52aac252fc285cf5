/*
 * Reads a symbolic link's target by calling libc readlink through P/Invoke with the path as
 * null-terminated UTF-8 bytes and a pinned 32768-byte buffer, then decodes the returned byte count
 * as UTF-8.
 */
using System;
using System.IO;
using Rebex;
using System.Runtime.InteropServices;

namespace galnovex {
	internal static class SymlinkTools {
		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr readlink(IntPtr path, IntPtr buf, IntPtr bufsize);

		public static string ReadLink(string path) {
			const int BUFFER_SIZE = 32768;
			byte[] buf = new byte[BUFFER_SIZE];

			var bufHandle = GCHandle.Alloc(buf, GCHandleType.Pinned);
			var pathHandle = GCHandle.Alloc(EncodingTools.UTF8.GetBytes(path + '\0'), GCHandleType.Pinned);
			try {
				var read = readlink(pathHandle.AddrOfPinnedObject(), bufHandle.AddrOfPinnedObject(), new IntPtr(BUFFER_SIZE));
				var length = read.ToInt32();
				// A negative count means failure, and SetLastError lets GetLastWin32Error report
				// the native error code.
				if (length < 0 || length > BUFFER_SIZE) {
					var error = Marshal.GetLastWin32Error();
					throw new IOException("Unable to determine symlink path (error code " + error.ToString() + ").");
				}
				// result is not null-terminated
				return EncodingTools.UTF8.GetString(buf, 0, length);
			}
			finally {
				// Freeing in finally releases both pins even when the call throws.
				bufHandle.Free();
				pathHandle.Free();
			}
		}
	}
}
