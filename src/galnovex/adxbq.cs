/*
 * Gathers the SSH algorithm names used in negotiation as string constants, so callers compare
 * against and send the exact wire spellings.
 */
namespace galnovex
{
	internal static class adxbq
	{
		/// <summary>
		/// Key exchange names: the fixed Diffie-Hellman groups, group exchange, the NIST and
		/// secp256k1 elliptic curves, and Curve25519 under both its vendor spelling and its plain
		/// spelling.
		/// </summary>
		public const string rdcgd = "diffie-hellman-group1-sha1";

		public const string abbkw = "diffie-hellman-group14-sha1";

		public const string acild = "diffie-hellman-group14-sha256";

		public const string iblns = "diffie-hellman-group15-sha512";

		public const string mlqek = "diffie-hellman-group16-sha512";

		public const string cxiri = "diffie-hellman-group17-sha512";

		public const string btomh = "diffie-hellman-group18-sha512";

		public const string rwqpq = "diffie-hellman-group-exchange-sha1";

		public const string pufoy = "diffie-hellman-group-exchange-sha256";

		public const string szqul = "ecdh-sha2-nistp256";

		public const string umhwg = "ecdh-sha2-nistp384";

		public const string sgamw = "ecdh-sha2-nistp521";

		public const string wzfct = "ecdh-sha2-1.3.132.0.10";

		public const string rnzcx = "curve25519-sha256@libssh.org";

		public const string fyzoc = "curve25519-sha256";

		/// <summary>
		/// Host key and signature names. rsa-sha2-256 and rsa-sha2-512 keep the ssh-rsa key format
		/// but sign with SHA-2 hashes instead of SHA-1.
		/// </summary>
		public const string wgbat = "ssh-rsa";

		public const string gytvt = "ssh-dss";

		public const string idelh = "rsa-sha2-256";

		public const string rpugh = "rsa-sha2-512";

		public const string csumf = "ssh-rsa-sha256@ssh.com";

		public const string ntame = "ssh-rsa-sha384@ssh.com";

		public const string qwrvw = "ssh-rsa-sha512@ssh.com";

		public const string eqznu = "ssh-ed25519";

		public const string hdhor = "ecdsa-sha2-nistp256";

		public const string rptrx = "ecdsa-sha2-nistp384";

		public const string mswgo = "ecdsa-sha2-nistp521";

		public const string yyhug = "ecdsa-sha2-1.3.132.0.10";

		/// <summary>
		/// Host key names that carry X.509 certificates rather than bare public keys.
		/// </summary>
		public const string wsrbc = "x509v3-ecdsa-sha2-nistp256";

		public const string lfoav = "x509v3-ecdsa-sha2-nistp384";

		public const string hbnxv = "x509v3-ecdsa-sha2-nistp521";

		public const string tbhrm = "x509v3-rsa2048-sha256";

		public const string ujrtt = "x509v3-sign-rsa-sha256@ssh.com";

		public const string kndib = "x509v3-sign-rsa";

		public const string bnlhj = "x509v3-sign-dss";

		/// <summary>
		/// Authenticated encryption cipher names, each of which also protects integrity.
		/// </summary>
		public const string rigrb = "aes256-gcm@openssh.com";

		public const string pwtdx = "aes128-gcm@openssh.com";

		public const string rcgdo = "chacha20-poly1305@openssh.com";

		/// <summary>
		/// Compression names; none is the name SSH uses for switching compression off.
		/// </summary>
		public const string flwwq = "zlib";

		public const string msnwn = "none";

		/// <summary>
		/// Marker names listed among the key exchange algorithms without being real algorithms.
		/// ext-info advertises extension negotiation and kex-strict requests strict key exchange;
		/// the c and s suffixes mark the client side and the server side.
		/// </summary>
		public const string otigp = "ext-info-c";

		public const string pvzsq = "ext-info-s";

		public const string nnyit = "kex-strict-c-v00@openssh.com";

		public const string fzjuz = "kex-strict-s-v00@openssh.com";
	}
}
