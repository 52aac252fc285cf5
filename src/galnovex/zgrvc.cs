namespace galnovex
{
	/// <summary>
	/// Provides product information of the TLS component.
	/// </summary>
	internal static class zgrvc
	{
		public static pljrc qojom()
		{
			return new pljrc(ukjvy.ukzsh, "Tls", 9147, "7.0.9147", ".NET Framework 4.6-4.8", dmbvv.epjfx);
		}
	}
}
