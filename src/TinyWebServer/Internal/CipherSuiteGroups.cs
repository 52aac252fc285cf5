/*
 * Defines named sets of Rebex TLS cipher suites. Each set is a compile-time constant built by
 * OR-ing TlsCipherSuite members, so a caller can enable, strip or test a whole family with one
 * bitwise operation. The sets are independent and overlap heavily, and one suite can sit in
 * several of them: ECDHE_ECDSA_WITH_AES_128_GCM_SHA256, for example, appears in six. Removing one
 * group therefore does not remove its members from another group. Nothing here holds state or runs
 * at run time, and the class is internal, so only code in the same assembly can read these values.
 */
namespace TinyWebServer.Internal
{
    /// <summary>
    /// Groups combine like any enum value. For example, allowed &amp; ~WeakSuites clears from
    /// allowed the bits of all 14 members of WeakSuites, and (suite &amp; GcmSuites) != 0 tests
    /// whether suite shares any bit with GcmSuites. Because the fields are const, C# copies their
    /// values into each using site at compile time, so editing a list changes behaviour only where
    /// the using code is rebuilt.
    /// </summary>
    internal static class CipherSuiteGroups
    {
        /// <summary>
        /// Combines 18 ECDHE members: nine with RSA authentication and the nine ECDHE_ECDSA members
        /// that also form EcdsaSuites. It spans CBC, 3DES, RC4, GCM and CHACHA20 variants.
        /// EllipticCurveSuites &amp; ~EcdsaSuites therefore leaves exactly the nine ECDHE_RSA
        /// members.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite EllipticCurveSuites
            = Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_CHACHA20_POLY1305_SHA256;

        /// <summary>
        /// Holds the 10 AES-GCM members across RSA, DHE_RSA, DHE_DSS, ECDHE_ECDSA and ECDHE_RSA key
        /// exchange. It has no CHACHA20_POLY1305 member and no DH_anon member, so it is narrower
        /// than the AEAD members of Tls12OnlySuites. Every member here also appears in
        /// Tls12OnlySuites and AesSuites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite GcmSuites
            = Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384;

        /// <summary>
        /// Combines 14 members. They are exactly the union of Md5AndSingleDesSuites (8) with
        /// Export40Suites (4) and Export56Suites (4), where two members (RSA_EXPORT_WITH_RC4_40_MD5
        /// and RSA_EXPORT_WITH_RC2_CBC_40_MD5) are shared, giving 8 + 8 - 2 = 14.
        /// DHE_RSA_EXPORT_WITH_DES40_CBC_SHA from ExportSuites is not in this set.
        /// RSA_WITH_RC4_128_SHA and the 3DES members of LegacySuites are not in it either.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite WeakSuites
            = Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_DES_CBC_SHA;

        /// <summary>
        /// Combines 29 finite-field Diffie-Hellman members: all 12 members of DssSuites, 10 DHE_RSA
        /// members, and 7 DH_anon members. No ECDHE member is included, so this set and
        /// EllipticCurveSuites share no member. Clearing this group also clears every member of
        /// DssSuites and ChaChaSuites's DHE_RSA entry.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite DiffieHellmanSuites
            = Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_CHACHA20_POLY1305_SHA256 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA;

        /// <summary>
        /// Has exactly one 3DES_EDE_CBC_SHA member for each of six key-exchange families: RSA,
        /// DHE_DSS, DHE_RSA, ECDHE_RSA, ECDHE_ECDSA and DH_anon. All six also appear in Sha1Suites.
        /// None appears in WeakSuites. RSA_WITH_3DES_EDE_CBC_SHA and DH_anon_WITH_3DES_EDE_CBC_SHA
        /// also sit in LegacySuites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite TripleDesSuites
            = Rebex.Net.TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA;

        /// <summary>
        /// Combines 33 members, each one whose name ends in _SHA with no digest size. It covers
        /// RSA, DHE_DSS, DHE_RSA, ECDHE and DH_anon key exchange, and it mixes AES, 3DES, DES, RC4
        /// and export ciphers. Clearing it from RecommendedAesSuites removes that set's eight
        /// CBC_SHA members and leaves 24 - 8 = 16 members.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite Sha1Suites
            = Rebex.Net.TlsCipherSuite.RSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA;

        /// <summary>
        /// Combines 24 AES members limited to RSA, DHE_RSA, ECDHE_RSA and ECDHE_ECDSA key exchange.
        /// It is AesSuites minus the six DHE_DSS AES members and the four DH_anon AES members, so
        /// 34 - 6 - 4 = 24. It includes eight _SHA CBC members alongside the SHA256/SHA384 and GCM
        /// ones.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite RecommendedAesSuites
            = Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384;

        /// <summary>
        /// Combines 12 members that use either plain RSA key exchange without AES or DH_anon
        /// without AES. It includes RSA_WITH_RC4_128_SHA, RSA_WITH_3DES_EDE_CBC_SHA and
        /// DH_anon_WITH_3DES_EDE_CBC_SHA, none of which is in WeakSuites. The other nine members
        /// also belong to WeakSuites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite LegacySuites
            = Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_DES_CBC_SHA;

        /// <summary>
        /// Holds the nine ECDHE_ECDSA members, spanning CBC, 3DES, RC4, GCM and CHACHA20. All nine
        /// also sit in EllipticCurveSuites. This set shares no member with RsaSuites, DssSuites or
        /// DiffieHellmanSuites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite EcdsaSuites
            = Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_CHACHA20_POLY1305_SHA256;

        /// <summary>
        /// Holds the three CHACHA20_POLY1305 members, one each for ECDHE_RSA, ECDHE_ECDSA and
        /// DHE_RSA. All three also sit in Tls12OnlySuites. None appears in GcmSuites or AesSuites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite ChaChaSuites
            = Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_CHACHA20_POLY1305_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_CHACHA20_POLY1305_SHA256;

        /// <summary>
        /// Combines 34 AES members covering RSA, DHE_DSS, DHE_RSA, ECDHE_RSA, ECDHE_ECDSA and
        /// DH_anon key exchange, in CBC and GCM modes. It is a strict superset of
        /// RecommendedAesSuites and GcmSuites. It holds no CHACHA20 member.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite AesSuites
            = Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA256;

        /// <summary>
        /// Combines nine members whose names contain EXPORT. These are the eight in Export40Suites
        /// and Export56Suites plus DHE_RSA_EXPORT_WITH_DES40_CBC_SHA. Because of that ninth member,
        /// Export40Suites | Export56Suites cannot stand in for this set.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite ExportSuites
            = Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_EXPORT_WITH_DES40_CBC_SHA;

        /// <summary>
        /// Holds the 12 DHE_DSS members, from export DES40 through AES-GCM. Every one is also in
        /// DiffieHellmanSuites. This set shares no member with RsaSuites, EcdsaSuites or
        /// EllipticCurveSuites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite DssSuites
            = Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_GCM_SHA384;

        /// <summary>
        /// Combines four export members with 40 in their names: three RSA_EXPORT members and
        /// DHE_DSS_EXPORT_WITH_DES40_CBC_SHA. DHE_RSA_EXPORT_WITH_DES40_CBC_SHA is not included
        /// here, although it is in ExportSuites. This set shares no member with Export56Suites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite Export40Suites
            = Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA;

        /// <summary>
        /// Combines the four EXPORT1024 members: RSA and DHE_DSS key exchange, each with
        /// DES_CBC_SHA and RC4_56_SHA. This set shares no member with Export40Suites, and all four
        /// also sit in WeakSuites and ExportSuites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite Export56Suites
            = Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA;

        /// <summary>
        /// Combines 23 members with SHA256/SHA384 CBC, AES-GCM or CHACHA20_POLY1305. These cover
        /// RSA, DHE_DSS, DHE_RSA and both ECDHE families, and include every member of GcmSuites and
        /// ChaChaSuites. The DH_anon SHA256 members that appear in AesSuites and
        /// DiffieHellmanSuites are not in this set.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite Tls12OnlySuites
            = Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_ECDSA_WITH_CHACHA20_POLY1305_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_CHACHA20_POLY1305_SHA256;

        /// <summary>
        /// Combines 34 members whose key exchange or authentication is RSA: plain RSA, DHE_RSA and
        /// ECDHE_RSA, from export ciphers up to GCM and CHACHA20. It shares no member with
        /// DssSuites or EcdsaSuites, and DH_anon members are absent.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite RsaSuites
            = Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_EXPORT_WITH_DES40_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_RC4_128_SHA |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384 |
              Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256 |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_CHACHA20_POLY1305_SHA256;

        /// <summary>
        /// Combines eight members using an MD5 or single-DES name component: three RSA MD5 members,
        /// single DES under RSA, DHE_DSS and DHE_RSA, and two DH_anon members. All eight lie inside
        /// WeakSuites. Two of them, RSA_EXPORT_WITH_RC4_40_MD5 and RSA_EXPORT_WITH_RC2_CBC_40_MD5,
        /// also lie in Export40Suites.
        /// </summary>
        public const Rebex.Net.TlsCipherSuite Md5AndSingleDesSuites
            = Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 |
              Rebex.Net.TlsCipherSuite.RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_DSS_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_DES_CBC_SHA |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_RC4_128_MD5 |
              Rebex.Net.TlsCipherSuite.DH_anon_WITH_DES_CBC_SHA;
    }
}
