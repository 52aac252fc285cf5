namespace Rebex.Net
{
	/// <summary>
	/// TLS named group (key exchange group), valued by its two-byte wire code (RFC 8446, 4.2.7).
	/// </summary>
	public enum NamedGroup : ushort
	{
		/// <summary>No group, or an unknown one.</summary>
		None = 0,

		/// <summary>Same value as <see cref="None"/>.</summary>
		none = None,

		/// <summary>NIST P-256.</summary>
		secp256r1 = 23,

		/// <summary>NIST P-384.</summary>
		secp384r1 = 24,

		/// <summary>NIST P-521.</summary>
		secp521r1 = 25,

		/// <summary>X25519.</summary>
		x25519 = 29,

		/// <summary>X448.</summary>
		x448 = 30,

		/// <summary>2048-bit finite field group (RFC 7919).</summary>
		ffdhe2048 = 256,

		/// <summary>3072-bit finite field group (RFC 7919).</summary>
		ffdhe3072 = 257,

		/// <summary>4096-bit finite field group (RFC 7919).</summary>
		ffdhe4096 = 258,

		/// <summary>6144-bit finite field group (RFC 7919).</summary>
		ffdhe6144 = 259,

		/// <summary>8192-bit finite field group (RFC 7919).</summary>
		ffdhe8192 = 260,
	}
}
