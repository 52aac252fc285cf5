namespace galnovex
{

    /// <summary>
    /// SSH algorithm identifiers compared as exact strings, so changing the case or spelling of any
    /// value breaks matching with peers.
    /// </summary>
    static class SshAlgorithmNames
    {
        /// <summary>
        /// "ecdsa-"
        /// </summary>
        public const string EcdsaPrefix = "ecdsa-";

        /// <summary>
        /// "ecdsa-sha2-nistp256"
        /// </summary>
        public const string EcdsaNistP256 = "ecdsa-sha2-nistp256";

        /// <summary>
        /// "ecdsa-sha2-nistp384"
        /// </summary>
        public const string EcdsaNistP384 = "ecdsa-sha2-nistp384";

        /// <summary>
        /// "ecdsa-sha2-nistp521"
        /// </summary>
        public const string EcdsaNistP521 = "ecdsa-sha2-nistp521";

        /// <summary>
        /// "ecdsa-sha2-brainpoolp256r1"
        /// </summary>
        public const string EcdsaBrainpoolP256R1 = "ecdsa-sha2-brainpoolp256r1";

        /// <summary>
        /// "ecdsa-sha2-brainpoolp384r1"
        /// </summary>
        public const string EcdsaBrainpoolP384R1 = "ecdsa-sha2-brainpoolp384r1";

        /// <summary>
        /// "ecdsa-sha2-brainpoolp512r1"
        /// </summary>
        public const string EcdsaBrainpoolP512R1 = "ecdsa-sha2-brainpoolp512r1";

        /// <summary>
        /// "ecdsa-sha2-secp256k1"
        /// </summary>
        public const string EcdsaSecp256K1 = "ecdsa-sha2-secp256k1";

        /// <summary>
        /// "ecdsa-sha2-1.3.132.0.10"
        /// </summary>
        public const string EcdsaSecp256K1Oid = "ecdsa-sha2-1.3.132.0.10";

        /// <summary>
        /// "ecdsa-sha2-curve25519"
        /// </summary>
        public const string EcdsaCurve25519 = "ecdsa-sha2-curve25519";

        /// <summary>
        /// "ecdh-"
        /// </summary>
        public const string EcdhPrefix = "ecdh-";

        /// <summary>
        /// "ecdh-sha2-nistp256"
        /// </summary>
        public const string EcdhNistP256 = "ecdh-sha2-nistp256";

        /// <summary>
        /// "ecdh-sha2-nistp384"
        /// </summary>
        public const string EcdhNistP384 = "ecdh-sha2-nistp384";

        /// <summary>
        /// "ecdh-sha2-nistp521"
        /// </summary>
        public const string EcdhNistP521 = "ecdh-sha2-nistp521";

        /// <summary>
        /// "ecdh-sha2-brainpoolp256r1"
        /// </summary>
        public const string EcdhBrainpoolP256R1 = "ecdh-sha2-brainpoolp256r1";

        /// <summary>
        /// "ecdh-sha2-brainpoolp384r1"
        /// </summary>
        public const string EcdhBrainpoolP384R1 = "ecdh-sha2-brainpoolp384r1";

        /// <summary>
        /// "ecdh-sha2-brainpoolp512r1"
        /// </summary>
        public const string EcdhBrainpoolP512R1 = "ecdh-sha2-brainpoolp512r1";

        /// <summary>
        /// "ecdh-sha2-secp256k1"
        /// </summary>
        public const string EcdhSecp256K1 = "ecdh-sha2-secp256k1";

        /// <summary>
        /// "ecdh-sha2-1.3.132.0.10"
        /// </summary>
        public const string EcdhSecp256K1Oid = "ecdh-sha2-1.3.132.0.10";

        /// <summary>
        /// "ecdh-sha2-curve25519"
        /// </summary>
        public const string EcdhCurve25519 = "ecdh-sha2-curve25519";

        /// <summary>
        /// "ssh-ed25519"
        /// </summary>
        public const string SshEd25519 = "ssh-ed25519";

        /// <summary>
        /// "curve25519-sha256"
        /// </summary>
        public const string Curve25519Sha256 = "curve25519-sha256";

        /// <summary>
        /// "ssh-dss"
        /// </summary>
        public const string SshDss = "ssh-dss";

        /// <summary>
        /// "ssh-rsa"
        /// </summary>
        public const string SshRsa = "ssh-rsa";

        /// <summary>
        /// "ed25519-sha512"
        /// </summary>
        public const string Ed25519Sha512 = "ed25519-sha512";

        #region Public keys
        /// <summary>
        /// "rsa"
        /// </summary>
        public const string Rsa = "rsa";

        /// <summary>
        /// "dsa"
        /// </summary>
        public const string Dsa = "dsa";

        /// <summary>
        /// "dh"
        /// </summary>
        public const string DiffieHellman = "dh";

        /// <summary>
        /// "sha2"
        /// </summary>
        public const string Sha2 = "sha2";

        /// <summary>
        /// "-"
        /// </summary>
        public const string Dash = "-";

        #region X.509
        /// <summary>
        /// "x509v3-sign-dss"
        /// </summary>
        public const string X509V3SignDss = "x509v3-sign-dss";

        /// <summary>
        /// "x509v3-sign-rsa"
        /// </summary>
        public const string X509V3SignRsa = "x509v3-sign-rsa";
        #endregion
        #endregion
    }
}
