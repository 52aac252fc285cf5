namespace galnovex
{
	/// <summary>
	/// SOCKS5 reply code, valued by its wire code (RFC 1928, 6).
	/// </summary>
	internal enum ilyba : byte
	{
		/// <summary>succeeded.</summary>
		wmruu = 0,

		/// <summary>general SOCKS server failure.</summary>
		ifqjx = 1,

		/// <summary>command not supported.</summary>
		bwqwl = 7,

		/// <summary>address type not supported.</summary>
		kmkek = 8,
	}
}
