namespace zhboo
{
    internal static class AlgorithmIds
    {
        #region Identification strings

        #region ECDsa

        public const string EcdsaPrefix = "ecdsa-";

        /// <summary>
        /// ECDSA using P-256 and SHA-256 (see <see href="http://www.ietf.org/rfc/rfc5656.txt">RFC 5656</see>).
        /// </summary>
        public const string EcdsaNistP256 = "ecdsa-sha2-nistp256";

        /// <summary>
        /// ECDSA using P-384 and SHA-384 (see <see href="http://www.ietf.org/rfc/rfc5656.txt">RFC 5656</see>).
        /// </summary>
        public const string EcdsaNistP384 = "ecdsa-sha2-nistp384";

        /// <summary>
        /// ECDSA using P-521 and SHA-512 (see <see href="http://www.ietf.org/rfc/rfc5656.txt">RFC 5656</see>).
        /// </summary>
        public const string EcdsaNistP521 = "ecdsa-sha2-nistp521";

        /// <summary>
        /// ECDSA using brainpoolP256r1 and SHA-256 (see <see href="https://tools.ietf.org/html/rfc5639">RFC 5639</see>).
        /// </summary>
        public const string EcdsaBrainpoolP256R1 = "ecdsa-sha2-brainpoolp256r1";

        /// <summary>
        /// ECDSA using brainpoolP384r1 and SHA-384 (see <see href="https://tools.ietf.org/html/rfc5639">RFC 5639</see>).
        /// </summary>
        public const string EcdsaBrainpoolP384R1 = "ecdsa-sha2-brainpoolp384r1";

        /// <summary>
        /// ECDSA using brainpoolP512r1 and SHA-512 (see <see href="https://tools.ietf.org/html/rfc5639">RFC 5639</see>).
        /// </summary>
        public const string EcdsaBrainpoolP512R1 = "ecdsa-sha2-brainpoolp512r1";

        /// <summary>
        /// ECDSA using secp256k1 and SHA-256 (bitcoin curve).
        /// </summary>
        public const string EcdsaSecp256K1 = "ecdsa-sha2-secp256k1";

        /// <summary>
        /// ECDSA using secp256k1 and SHA-256 (bitcoin curve).
        /// </summary>
        public const string EcdsaSecp256K1Oid = "ecdsa-sha2-1.3.132.0.10";

        /// <summary>
        /// ECDSA using curve25519.
        /// </summary>
        public const string EcdsaCurve25519 = "ecdsa-sha2-curve25519";

        #endregion

        #region ECDH

        public const string EcdhPrefix = "ecdh-";

        /// <summary>
        /// ECDH using P-256 and SHA-256 (see <see href="http://www.ietf.org/rfc/rfc5656.txt">RFC 5656</see>).
        /// </summary>
        public const string EcdhNistP256 = "ecdh-sha2-nistp256";

        /// <summary>
        /// ECDH using P-384 and SHA-384 (see <see href="http://www.ietf.org/rfc/rfc5656.txt">RFC 5656</see>).
        /// </summary>
        public const string EcdhNistP384 = "ecdh-sha2-nistp384";

        /// <summary>
        /// ECDH using P-521 and SHA-512 (see <see href="http://www.ietf.org/rfc/rfc5656.txt">RFC 5656</see>).
        /// </summary>
        public const string EcdhNistP521 = "ecdh-sha2-nistp521";

        /// <summary>
        /// ECDH using brainpoolP256r1 and SHA-256 (see <see href="https://tools.ietf.org/html/rfc5639">RFC 5639</see>).
        /// </summary>
        public const string EcdhBrainpoolP256R1 = "ecdh-sha2-brainpoolp256r1";

        /// <summary>
        /// ECDH using brainpoolP384r1 and SHA-384 (see <see href="https://tools.ietf.org/html/rfc5639">RFC 5639</see>).
        /// </summary>
        public const string EcdhBrainpoolP384R1 = "ecdh-sha2-brainpoolp384r1";

        /// <summary>
        /// ECDH using brainpoolP512r1 and SHA-512 (see <see href="https://tools.ietf.org/html/rfc5639">RFC 5639</see>).
        /// </summary>
        public const string EcdhBrainpoolP512R1 = "ecdh-sha2-brainpoolp512r1";

        /// <summary>
        /// ECDH using secp256k1 and SHA-256 (bitcoin curve).
        /// </summary>
        public const string EcdhSecp256K1 = "ecdh-sha2-secp256k1";

        /// <summary>
        /// ECDH using secp256k1 and SHA-256 (bitcoin curve).
        /// </summary>
        public const string EcdhSecp256K1Oid = "ecdh-sha2-1.3.132.0.10";

        /// <summary>
        /// ECDH using curve25519.
        /// </summary>
        public const string EcdhCurve25519 = "ecdh-sha2-curve25519";

        #endregion

        #region Ed25519

        /// <summary>
        /// Ed25519.
        /// </summary>
        public const string SshEd25519 = "ssh-ed25519";

        #endregion

        #region curve25519-sha256 (ECDH only)

        /// <summary>
        /// Curve25519 and X25519.
        /// </summary>
        public const string Curve25519Sha256 = "curve25519-sha256";

        #endregion

        #region DSA

        public const string SshDss = "ssh-dss";

        #endregion

        #region RSA

        /// <summary>
        /// RSASSA-PKCS1-v1_5 with the SHA-1 algorithm (RFC 4253).
        /// </summary>
        public const string SshRsa = "ssh-rsa";

        #endregion

        #region Strings for AlgorithmId

        /// <summary>
        /// Ed25519 with SHA-512
        /// </summary>
        public const string Ed25519Sha512 = "ed25519-sha512";

        /// <summary>
        /// RSA
        /// </summary>
        public const string RsaName = "rsa";

        /// <summary>
        /// DSA
        /// </summary>
        public const string DsaName = "dsa";

        /// <summary>
        /// DH
        /// </summary>
        public const string DhName = "dh";

        /// <summary>
        /// SHA-2
        /// </summary>
        public const string Sha2Name = "sha2";

        public const string Separator = "-";

        #endregion

        #region X.509 signature strings

        /// <summary>
        /// x509v3-sign-dss
        /// </summary>
        public const string X509SignDss = "x509v3-sign-dss";

        /// <summary>
        /// x509v3-sign-rsa
        /// </summary>
        public const string X509SignRsa = "x509v3-sign-rsa";

        #endregion

        #endregion
    }
}
