/*
 * Resets jzpf.aqqzp, writes the content type, a fixed 0x0303 version and psd truncated to ushort,
 * then wraps jzpf.wncdr() in a bqnly.
 */
using System.Runtime.CompilerServices;
using galnovex;

namespace galnovex
{
	internal static class fbwgb
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bqnly mugih(int psd, idujr jbkp, ddacc jzpf)
		{
			jzpf.aqqzp = 0;
			jzpf.knwvg((byte)jbkp);
			jzpf.qisrb(0x0303); // TLS 1.2 legacy version
			jzpf.qisrb((ushort)psd);
			return new bqnly(jzpf.wncdr());
		}
	}
}
