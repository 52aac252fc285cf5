/*
 * Lazily creates one shared instance each of five classes and hands it out through static
 * properties. Each getter builds a candidate when its field is null, stores it only if the field
 * is still null, then returns whatever the field holds.
 */
namespace galnovex
{
	internal static class fpfin
	{
		private static pfxqi cachedFirst = null;
		private static pfxqi cachedSecond = null;
		private static pfxqi cachedThird = null;

		/// <summary>
		/// Typed qukkg, unlike the other four fields; read through tmsxu.
		/// </summary>
		private static qukkg cachedFourth = null;
		private static pfxqi cachedFifth = null;

		public static pfxqi qambg
		{
			get
			{
				// Lock-free thread-safe lazy initialization.
				if (cachedFirst == null)
				{
					var algo = new skmyd();
					// When threads race, each may construct an object, but only the first one
					// stored is kept and every caller gets that same instance.
					System.Threading.Interlocked.CompareExchange(ref cachedFirst, algo, null);
				}
				return cachedFirst;
			}
		}

		public static pfxqi auyma
		{
			get
			{
				if (cachedSecond == null)
				{
					var algo = new mhzpo();
					System.Threading.Interlocked.CompareExchange(ref cachedSecond, algo, null);
				}
				return cachedSecond;
			}
		}

		public static pfxqi geqqe
		{
			get
			{
				if (cachedThird == null)
				{
					var algo = new wyhxr();
					System.Threading.Interlocked.CompareExchange(ref cachedThird, algo, null);
				}
				return cachedThird;
			}
		}

		public static qukkg tmsxu
		{
			get
			{
				if (cachedFourth == null)
				{
					var algo = new aonuj();
					System.Threading.Interlocked.CompareExchange(ref cachedFourth, algo, null);
				}
				return cachedFourth;
			}
		}

		public static pfxqi ggupc
		{
			get
			{
				if (cachedFifth == null)
				{
					var algo = new rzthv();
					System.Threading.Interlocked.CompareExchange(ref cachedFifth, algo, null);
				}
				return cachedFifth;
			}
		}
	}
}
