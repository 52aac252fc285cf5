namespace Rebex.Net.Tls13
{
	/// <summary>
	/// TLS record content type, valued by its wire code.
	/// </summary>
	public enum ContentType : byte
	{
		/// <summary>Change cipher spec.</summary>
		ChangeCipherSpec = 20,

		/// <summary>Alert.</summary>
		Alert = 21,

		/// <summary>Handshake.</summary>
		Handshake = 22,

		/// <summary>Application data.</summary>
		ApplicationData = 23,
	}
}
