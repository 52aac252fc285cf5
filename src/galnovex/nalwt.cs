namespace galnovex
{
	/// <summary>
	/// TLS alert level, valued by its wire code (RFC 8446, 6).
	/// </summary>
	internal enum nalwt : byte
	{
		/// <summary>warning.</summary>
		Warning = 1,

		/// <summary>fatal.</summary>
		Fatal = 2,

		/// <summary>Same value as <see cref="Fatal"/>.</summary>
		poqsc = Fatal,
	}
}
