namespace Rebex.Net.Tls13
{
	/// <summary>
	/// TLS alert level, valued by its wire code.
	/// </summary>
	public enum AlertLevel : byte
	{
		/// <summary>Warning.</summary>
		Warning = 1,

		/// <summary>Fatal; the connection ends.</summary>
		Fatal = 2,
	}
}
