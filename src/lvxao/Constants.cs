/*
 * Compile-time constants shared across the namespace: library enum values made by casting
 * integers, and the exact text names for SSH algorithms, ALPN protocols and elliptic curves. Being
 * const, each value is copied into the code that uses it at compile time. The groups overlap,
 * since the SSH names embed the curve names below, so changing one group can leave the other out
 * of step.
 */
namespace lvxao {
	internal static class InternalSshOptions
	{
		/// <summary>
		/// Each is a single bit (2^21 and 2^22), so the two do not overlap when OR-ed into one
		/// options value.
		/// </summary>
		public const Rebex.Net.SshOptions ExtendedOption1 = (Rebex.Net.SshOptions)2097152;
		public const Rebex.Net.SshOptions ExtendedOption2 = (Rebex.Net.SshOptions)4194304;
	}

	internal static class InternalHashingAlgorithms
	{
		/// <summary>
		/// The value is set by number rather than by a named library member, so only the integer
		/// matters when it is compared.
		/// </summary>
		public const Rebex.Security.Cryptography.HashingAlgorithmId Extended = (Rebex.Security.Cryptography.HashingAlgorithmId)9;
	}

	internal static class InternalSymmetricAlgorithms
	{
		public const Rebex.Security.Cryptography.SymmetricKeyAlgorithmId Extended = (Rebex.Security.Cryptography.SymmetricKeyAlgorithmId)7;
	}

	/// <summary>
	/// Full names follow a prefix, hash, curve pattern: EcdsaPrefix + Sha2 + Separator +
	/// CurveNames.NistP256 spells EcdsaNistP256, and the Ecdh names have the same form.
	/// </summary>
	internal static class SshAlgorithmNames
	{
		public const string EcdsaPrefix = "ecdsa-";
		public const string EcdsaNistP256 = "ecdsa-sha2-nistp256";
		public const string EcdsaNistP384 = "ecdsa-sha2-nistp384";
		public const string EcdsaNistP521 = "ecdsa-sha2-nistp521";
		public const string EcdsaBrainpoolP256r1 = "ecdsa-sha2-brainpoolp256r1";
		public const string EcdsaBrainpoolP384r1 = "ecdsa-sha2-brainpoolp384r1";
		public const string EcdsaBrainpoolP512r1 = "ecdsa-sha2-brainpoolp512r1";
		public const string EcdsaSecp256k1 = "ecdsa-sha2-secp256k1";
		/// <summary>
		/// Names secp256k1 by its object identifier instead of by curve name, so the same curve has
		/// two spellings here.
		/// </summary>
		public const string EcdsaSecp256k1Oid = "ecdsa-sha2-1.3.132.0.10";
		public const string EcdsaCurve25519 = "ecdsa-sha2-curve25519";
		public const string EcdhPrefix = "ecdh-";
		public const string EcdhNistP256 = "ecdh-sha2-nistp256";
		public const string EcdhNistP384 = "ecdh-sha2-nistp384";
		public const string EcdhNistP521 = "ecdh-sha2-nistp521";
		public const string EcdhBrainpoolP256r1 = "ecdh-sha2-brainpoolp256r1";
		public const string EcdhBrainpoolP384r1 = "ecdh-sha2-brainpoolp384r1";
		public const string EcdhBrainpoolP512r1 = "ecdh-sha2-brainpoolp512r1";
		public const string EcdhSecp256k1 = "ecdh-sha2-secp256k1";
		public const string EcdhSecp256k1Oid = "ecdh-sha2-1.3.132.0.10";
		public const string EcdhCurve25519 = "ecdh-sha2-curve25519";
		public const string Ed25519 = "ssh-ed25519";
		public const string Curve25519Sha256 = "curve25519-sha256";
		public const string Dss = "ssh-dss";
		public const string Rsa = "ssh-rsa";
		public const string Ed25519Sha512 = "ed25519-sha512";
		public const string RsaShort = "rsa";
		public const string DsaShort = "dsa";
		public const string DhShort = "dh";
		public const string Sha2 = "sha2";
		public const string Separator = "-";
		/// <summary>
		/// X.509 certificate forms of the DSS and RSA names, separate from the plain ssh-dss and
		/// ssh-rsa values.
		/// </summary>
		public const string X509Dss = "x509v3-sign-dss";
		public const string X509Rsa = "x509v3-sign-rsa";
	}

	/// <summary>
	/// ALPN identifiers are compared as exact byte strings, so case and spelling must not change;
	/// h2 and h2c are different protocols.
	/// </summary>
	internal static class AlpnProtocolNames
	{
		public const string Http09 = "http/0.9";
		public const string Http10 = "http/1.0";
		public const string Http11 = "http/1.1";
		public const string Spdy1 = "spdy/1";
		public const string Spdy2 = "spdy/2";
		public const string Spdy3 = "spdy/3";
		public const string StunTurn = "stun.turn";
		public const string StunNatDiscovery = "stun.nat-discovery";
		public const string Http2 = "h2";
		public const string Http2Cleartext = "h2c";
		public const string WebRtc = "webrtc";
		public const string ConfidentialWebRtc = "c-webrtc";
		public const string Ftp = "ftp";
		public const string Imap = "imap";
		public const string Pop3 = "pop3";
		public const string ManageSieve = "managesieve";
		public const string Coap = "coap";
		public const string XmppClient = "xmpp-client";
		public const string XmppServer = "xmpp-server";
	}

	internal static class CurveNames
	{
		/// <summary>
		/// Stored as the literal word rather than as null or an empty string.
		/// </summary>
		public const string None = "none";
		public const string NistP256 = "nistp256";
		public const string NistP384 = "nistp384";
		public const string NistP521 = "nistp521";
		public const string BrainpoolP256r1 = "brainpoolp256r1";
		public const string BrainpoolP384r1 = "brainpoolp384r1";
		public const string BrainpoolP512r1 = "brainpoolp512r1";
		public const string Secp256k1 = "secp256k1";
		/// <summary>
		/// The secp names are the same curves as the nist names above (secp256r1 is nistp256), and
		/// x25519 and ed25519 are the key-agreement and signature uses of curve25519.
		/// </summary>
		public const string Secp256r1 = "secp256r1";
		public const string Secp384r1 = "secp384r1";
		public const string Secp521r1 = "secp521r1";
		public const string Curve25519 = "curve25519";
		public const string X25519 = "x25519";
		public const string Ed25519 = "ed25519";
	}

	internal static class InternalExtendedDataModes
	{
		public const Rebex.Net.SshChannelExtendedDataMode Secondary = (Rebex.Net.SshChannelExtendedDataMode)2;
		public const Rebex.Net.SshChannelExtendedDataMode Special = (Rebex.Net.SshChannelExtendedDataMode)42;
	}
}
