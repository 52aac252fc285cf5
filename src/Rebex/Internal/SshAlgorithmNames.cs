/*
 * Holds the exact identifier strings for SSH key exchange, host key and signature, cipher,
 * compression and extension-signaling algorithms, as they appear in the comma-separated name-lists
 * that peers exchange during key exchange. Negotiation matches algorithms by name, so any change
 * in spelling stops a peer from recognizing the algorithm. Names with an @domain suffix are
 * vendor-scoped names rather than standard ones.
 */
namespace Rebex.Internal
{
	/// <summary>
	/// Contains names of SSH algorithms and protocol extensions.
	/// </summary>
	internal static class SshAlgorithmNames
	{
		public const string DiffieHellmanGroup1Sha1 = "diffie-hellman-group1-sha1";
		public const string DiffieHellmanGroup14Sha1 = "diffie-hellman-group14-sha1";
		public const string DiffieHellmanGroup14Sha256 = "diffie-hellman-group14-sha256";
		public const string DiffieHellmanGroup15Sha512 = "diffie-hellman-group15-sha512";
		public const string DiffieHellmanGroup16Sha512 = "diffie-hellman-group16-sha512";
		public const string DiffieHellmanGroup17Sha512 = "diffie-hellman-group17-sha512";
		public const string DiffieHellmanGroup18Sha512 = "diffie-hellman-group18-sha512";
		public const string DiffieHellmanGroupExchangeSha1 = "diffie-hellman-group-exchange-sha1";
		public const string DiffieHellmanGroupExchangeSha256 = "diffie-hellman-group-exchange-sha256";
		public const string EcdhSha2Nistp256 = "ecdh-sha2-nistp256";
		public const string EcdhSha2Nistp384 = "ecdh-sha2-nistp384";
		public const string EcdhSha2Nistp521 = "ecdh-sha2-nistp521";
		/// <summary>
		/// This curve has no short SSH name here, so the identifier embeds its object identifier
		/// after ecdh-sha2-; the ECDSA name below does the same.
		/// </summary>
		public const string EcdhSha2Secp256k1 = "ecdh-sha2-1.3.132.0.10";
		public const string Curve25519Sha256LibSsh = "curve25519-sha256@libssh.org";
		/// <summary>
		/// This and the libssh.org name above are two spellings of the same exchange method, so a
		/// peer may offer either one.
		/// </summary>
		public const string Curve25519Sha256 = "curve25519-sha256";
		public const string SshRsa = "ssh-rsa";
		public const string SshDss = "ssh-dss";
		public const string RsaSha2256 = "rsa-sha2-256";
		public const string RsaSha2512 = "rsa-sha2-512";
		public const string SshRsaSha256SshCom = "ssh-rsa-sha256@ssh.com";
		public const string SshRsaSha384SshCom = "ssh-rsa-sha384@ssh.com";
		public const string SshRsaSha512SshCom = "ssh-rsa-sha512@ssh.com";
		public const string SshEd25519 = "ssh-ed25519";
		public const string EcdsaSha2Nistp256 = "ecdsa-sha2-nistp256";
		public const string EcdsaSha2Nistp384 = "ecdsa-sha2-nistp384";
		public const string EcdsaSha2Nistp521 = "ecdsa-sha2-nistp521";
		public const string EcdsaSha2Secp256k1 = "ecdsa-sha2-1.3.132.0.10";
		public const string X509EcdsaSha2Nistp256 = "x509v3-ecdsa-sha2-nistp256";
		public const string X509EcdsaSha2Nistp384 = "x509v3-ecdsa-sha2-nistp384";
		public const string X509EcdsaSha2Nistp521 = "x509v3-ecdsa-sha2-nistp521";
		public const string X509Rsa2048Sha256 = "x509v3-rsa2048-sha256";
		public const string X509SignRsaSha256SshCom = "x509v3-sign-rsa-sha256@ssh.com";
		public const string X509SignRsa = "x509v3-sign-rsa";
		public const string X509SignDss = "x509v3-sign-dss";
		public const string Aes256GcmOpenSsh = "aes256-gcm@openssh.com";
		public const string Aes128GcmOpenSsh = "aes128-gcm@openssh.com";
		public const string ChaCha20Poly1305OpenSsh = "chacha20-poly1305@openssh.com";
		public const string Zlib = "zlib";
		public const string None = "none";
		/// <summary>
		/// These four are not real algorithms. They are placed in the key exchange list only to
		/// tell the peer that extension info or strict key exchange is supported.
		/// </summary>
		public const string ExtInfoClient = "ext-info-c";
		public const string ExtInfoServer = "ext-info-s";
		public const string StrictKexClient = "kex-strict-c-v00@openssh.com";
		public const string StrictKexServer = "kex-strict-s-v00@openssh.com";
	}
}
