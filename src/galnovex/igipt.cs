namespace galnovex
{
	/// <summary>
	/// Type of an entry in a TLS 1.3 Certificate message, valued by its certificate type code (RFC 7250).
	/// </summary>
	internal enum igipt
	{
		/// <summary>An X.509 certificate.</summary>
		tttge = 0,

		/// <summary>A raw public key (SubjectPublicKeyInfo).</summary>
		ahxuk = 2,
	}
}
