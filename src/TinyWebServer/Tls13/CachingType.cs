namespace TinyWebServer.Tls13
{
	/// <summary>
	/// Whether a server keeps sessions for resumption.
	/// </summary>
	public enum CachingType
	{
		/// <summary>Sessions are cached.</summary>
		Cache = 0,

		/// <summary>Sessions are not cached.</summary>
		DoNotCache = 1,
	}
}
