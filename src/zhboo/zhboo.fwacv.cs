namespace zhboo
{
    internal static class CurveNames
    {
        public const string None = "none";

        /// <summary>
        /// NIST P-256 curve
        /// </summary>
        public const string NistP256 = "nistp256";

        /// <summary>
        /// NIST P-384 curve
        /// </summary>
        public const string NistP384 = "nistp384";

        /// <summary>
        /// NIST P-521 curve
        /// </summary>
        public const string NistP521 = "nistp521";

        /// <summary>
        /// TeleTrusT brainpoolP256r1 curve
        /// </summary>
        public const string BrainpoolP256R1 = "brainpoolp256r1";

        /// <summary>
        /// TeleTrusT brainpoolP384r1 curve
        /// </summary>
        public const string BrainpoolP384R1 = "brainpoolp384r1";

        /// <summary>
        /// TeleTrusT brainpoolP512r1 curve
        /// </summary>
        public const string BrainpoolP512R1 = "brainpoolp512r1";

        /// <summary>
        /// Bitcoin curve
        /// </summary>
        public const string Secp256K1 = "secp256k1";

        /// <summary>
        /// The secp256r1 curve
        /// </summary>
        public const string Secp256R1 = "secp256r1";

        /// <summary>
        /// The secp384r1 curve
        /// </summary>
        public const string Secp384R1 = "secp384r1";

        /// <summary>
        /// The secp521r1 curve
        /// </summary>
        public const string Secp521R1 = "secp521r1";

        /// <summary>
        /// Curve25519
        /// </summary>
        public const string Curve25519 = "curve25519";

        /// <summary>
        /// X25519
        /// </summary>
        public const string X25519 = "x25519";

        /// <summary>
        /// Ed25519
        /// </summary>
        public const string Ed25519 = "ed25519";
    }
}
