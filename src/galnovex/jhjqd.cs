namespace galnovex
{
	/// <summary>
	/// TLS signature scheme, valued by its two-byte wire code.
	/// </summary>
	internal enum jhjqd : ushort
	{
		/// <summary>No scheme.</summary>
		tfphy = 0,

		/// <summary>RSASSA-PSS with SHA-256 (rsa_pss_rsae_sha256).</summary>
		uskgw = 0x0804,

		/// <summary>RSASSA-PSS with SHA-384 (rsa_pss_rsae_sha384).</summary>
		uykmj = 0x0805,

		/// <summary>RSASSA-PSS with SHA-512 (rsa_pss_rsae_sha512).</summary>
		vlwul = 0x0806,

		/// <summary>Ed25519.</summary>
		hbogs = 0x0807,

		/// <summary>Ed448.</summary>
		awzln = 0x0808,
	}
}
