namespace Rebex.Net.Tls13
{
	/// <summary>
	/// KeyUpdate request flag, valued by its wire code (RFC 8446, 4.6.3).
	/// </summary>
	public enum KeyUpdateType : byte
	{
		/// <summary>The peer need not update its keys.</summary>
		update_not_requested = 0,

		/// <summary>The peer must answer with its own KeyUpdate.</summary>
		update_requested = 1,
	}
}
