/*
 * Sums encoded entry sizes and checks TlsParameters option flags.
 */
using System;

namespace galnovex
{
	internal static class taosk
	{
		public static int kmgcj(this twqcv<rnyyq> list)
		{
			int num = 0;
			using (twqcv<rnyyq>.czoeb enumerator = list.innkr())
			{
				while (enumerator.MoveNext())
				{
					rnyyq current = enumerator.Current;
					twqcv<byte> data = current.dtynb();
					// Each entry adds 3 + data + 2 + dlpze(); 100 data bytes with dlpze() 4 give
					// 109.
					num += 3 + data.Length + 2 + current.dlpze();
				}
			}
			return num;
		}
		public static bool yrsnj(this Rebex.Net.TlsParameters parameters, Rebex.Net.TlsOptions options)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			// Every requested flag must be set, so empty options always pass.
			return (parameters.Options & options) == options;
		}
	}
}
