/*
 * Holds the settings a TLS socket reads: protocol versions, legacy cipher-suite flags, TLS 1.3
 * cipher suites, PSK modes, named groups, signature schemes, certificates and their selection,
 * session reuse and a few string-keyed tuning options. Most setters call EnsureWritable, so the
 * copy made by zxyiq for a socket rejects those changes while the original object stays editable.
 * Named groups and signature schemes live in immutable state objects tagged with a generation
 * number. Under syncRoot, GetCryptoState checks that number through CryptoHelper.yvtvi and
 * rebuilds stale state, and rebuilt defaults are published to shared statics with
 * Interlocked.CompareExchange. Internal readers such as aqszs, oqveq and fnqkr filter the stored
 * values for FIPS-only mode before handshake code uses them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Rebex.Net.Tls13;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
namespace Rebex.Net
{
    /// <summary>
    /// Besides its public properties, the class implements galnovex.dyzux through the string-keyed
    /// vthwl and frnoh members near the end.
    /// </summary>
    public class TlsParameters : galnovex.dyzux
    {
        /// <summary>
        /// Shared empty array that Certificate and qkalw use in place of null, so readers can loop
        /// over certificates without a null check.
        /// </summary>
        internal static readonly Rebex.Security.Certificates.CertificateChain[] flavu;
        /// <summary>
        /// Shared empty array that yhgwh returns when AcceptableAuthorities is null.
        /// </summary>
        internal static readonly Rebex.Security.Certificates.DistinguishedName[] zjgce;
        /// <summary>
        /// Shared empty protocol list; SetApplicationLayerProtocols stores it for null input, and
        /// GetApplicationLayerProtocols returns it for an empty list.
        /// </summary>
        internal static readonly string[] cfuco;
        /// <summary>
        /// Equals the lowest value vthwl accepts for the ClientHello minimum size option, because
        /// that option is clamped with Math.Max(-1, value).
        /// </summary>
        internal const int mzdol = -1;
        /// <summary>
        /// The first three option keys and ClientHelloMinSizeOption change static state, so a
        /// change affects every instance; nxrvt changes only the instance it is set on.
        /// </summary>
        private const string PreferTaskBasedCoreOption = "TlsSocket12_PreferTaskBasedCore_Option";
        private const string AllowAsyncResultOption = "TLS13_AllowAsyncOperationResultInIO_Option";
        private const string SimpleDataFlowOption = "TLS13_UseSimpleDataFlowChannel_Option";
        private const string ClientHelloMinSizeOption = "TLS_ClientHello_Min_Size_Option";
        internal const string nxrvt = "TLS13_SupportedVersionExtension_TlsVersion_Order";
        /// <summary>
        /// Same value that the constructor gives kphqp.
        /// </summary>
        private const int DefaultCount = 2;
        /// <summary>
        /// Set only by zxyiq, and only on the copy it creates; no code in this class clears it, so
        /// a locked copy stays locked.
        /// </summary>
        private bool isInUse;
        private TlsOptions options;
        private bool allowDeprecatedVersions;
        private bool allowVulnerableSuites;
        private TlsVersion version = TlsVersion.Any;
        private TlsConnectionEnd entity = TlsConnectionEnd.Client;
        /// <summary>
        /// Legacy suite flags allowed by default: AES in CBC and GCM modes with RSA, DHE_RSA,
        /// ECDHE_RSA and ECDHE_ECDSA key exchange. aqszs narrows this set further before use.
        /// </summary>
        private TlsCipherSuite allowedSuites = TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384;
        /// <summary>
        /// Static, so each constructor copies the current value into xkhrd; a change through
        /// ClientHelloMinSizeOption affects only instances created after it.
        /// </summary>
        private static int defaultClientHelloMinSize = 512;
        private SignatureHashAlgorithm signatureHashAlgorithm = SignatureHashAlgorithm.SHA256;
        private TlsCipherSuite[] preferredSuites = new TlsCipherSuite[0];
        /// <summary>
        /// Both delegates are built once in the static constructor and passed to Where and Select
        /// by oqveq, SetSymmetricCipherSuites and InitDefaultCipherSuites.
        /// </summary>
        private static readonly Func<StandardCipherSuite, bool> isFipsUsableSuite;
        private static readonly Func<StandardCipherSuite, ushort> suiteToCode;
        /// <summary>
        /// These three default arrays are parallel: the same suite sits at the same index in each.
        /// </summary>
        private static StandardCipherSuite[] defaultCipherSuites;
        private static ushort[] defaultCipherSuiteCodes;
        private static TlsSymmetricCipherSuite[] defaultSymmetricCipherSuites;
        /// <summary>
        /// Per-instance counterparts of the three defaults, also parallel by index;
        /// SetSymmetricCipherSuites replaces all three together.
        /// </summary>
        private galnovex.twqcv<ushort> cipherSuiteCodes;
        private TlsSymmetricCipherSuite[] symmetricCipherSuites;
        private StandardCipherSuite[] cipherSuites;
        /// <summary>
        /// Each static default below is shared by new instances until a setter or a refresh gives
        /// the instance its own state object.
        /// </summary>
        private static TlsParameters.lrwgo defaultPskModes;
        private TlsParameters.lrwgo pskModes;
        private static TlsParameters.raviv defaultNamedGroups;
        private TlsParameters.raviv namedGroups;
        private static TlsParameters.tstzy defaultSignatureSchemes;
        private TlsParameters.tstzy signatureSchemes;
        private TlsEllipticCurve allowedCurves;
        private string commonName;
        private ICertificateVerifier certificateVerifier = Rebex.Net.CertificateVerifier.Default;
        private galnovex.fzgyy serverCertificateSelector;
        private CertificateChain[] certificates;
        private TlsSession session;
        private string sessionId;
        private DistinguishedName[] acceptableAuthorities;
        private TlsCertificatePolicy certificatePolicy;
        private ICertificateRequestHandler certificateRequestHandler = Rebex.Net.CertificateRequestHandler.NoCertificate;
        private DiffieHellmanParameters ephemeralDhParameters;
        /// <summary>
        /// Default minimum; the MinimumDiffieHellmanKeySize setter accepts 512 to 16384.
        /// </summary>
        private int minimumDhKeySize = 1024;
        private RSAParameters temporaryRsaParameters;
        private bool auxiliaryFlag;
        /// <summary>
        /// Guards replacement of namedGroups and signatureSchemes and the generation check in
        /// GetCryptoState, so a reader never sees one state half rebuilt.
        /// </summary>
        private readonly object syncRoot = new object();
        private string[] applicationLayerProtocols = cfuco;
        private bool pskModeOverride;
        /// <summary>
        /// Null means no order has been set; only the nxrvt option writes it, through qlxkg.
        /// </summary>
        private TlsVersion[] supportedVersionOrder;
        private galnovex.welmm attachedHandler;
        /// <summary>
        /// Internal counterpart of certificateChainMode; the CertificateChainMode setter keeps the
        /// two in step.
        /// </summary>
        private galnovex.bjshz chainMode;
        private TlsCertificateChainMode certificateChainMode;
        private int countSetting;
        /// <summary>
        /// True while allowedCurves still holds the value the constructor set; the AllowedCurves
        /// setter clears it.
        /// </summary>
        private bool useDefaultCurves;
        private int clientHelloMinSize;
        private bool enabledFlag = true;
        /// <summary>
        /// Null lets pwwmw fall back to the shared cache galnovex.xtdaa.rppgt.
        /// </summary>
        private galnovex.shwau sessionCache;

        /// <summary>
        /// Runs once per type, before any instance exists; the order of the steps matters because
        /// later steps read fields set by earlier ones.
        /// </summary>
        static TlsParameters()
        {
            TlsParameters.flavu = new CertificateChain[0];
            TlsParameters.zjgce = new DistinguishedName[0];
            TlsParameters.cfuco = new string[0];
            TlsParameters.defaultClientHelloMinSize = 512;
            // A suite passes only if it is not ChaCha20-Poly1305 and galnovex.wlddy.qpyhf is true;
            // when qpyhf is false, every suite fails, which oqveq turns into an error.
            TlsParameters.isFipsUsableSuite = suite => suite != StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256 && galnovex.wlddy.qpyhf;
            TlsParameters.suiteToCode = suite => (ushort)suite;
            // suiteToCode must be assigned first, because InitDefaultCipherSuites uses it to
            // derive the default codes.
            TlsParameters.InitDefaultCipherSuites();
            TlsParameters.InitDefaultPskModes();
            // The defaults start at generation -1 with empty lists marked as defaults;
            // RefreshNamedGroups and RefreshSignatureSchemes replace such an empty default with a
            // fully built list once a refresh happens.
            int generation = -1;
            TlsParameters.defaultNamedGroups = new TlsParameters.raviv(galnovex.twqcv<TlsNamedGroup>.nmkwy, galnovex.twqcv<SignedTlsNamedGroup>.nmkwy, true, generation);
            TlsParameters.defaultSignatureSchemes = new TlsParameters.tstzy(galnovex.twqcv<TlsSignatureScheme>.nmkwy, true, generation);
        }

        /// <summary>
        /// New instances share the static default arrays and state objects; the setters in this
        /// class replace these references rather than writing into them.
        /// </summary>
        public TlsParameters()
        {
            this.cipherSuites = TlsParameters.defaultCipherSuites;
            this.cipherSuiteCodes = TlsParameters.defaultCipherSuiteCodes;
            this.symmetricCipherSuites = TlsParameters.defaultSymmetricCipherSuites;
            this.signatureSchemes = TlsParameters.defaultSignatureSchemes;
            // Default curves are NIST P-256, P-384, P-521 and Curve25519.
            this.allowedCurves = (((TlsEllipticCurve.NistP256 | TlsEllipticCurve.NistP384) | TlsEllipticCurve.NistP521) | TlsEllipticCurve.Curve25519);
            // Set after allowedCurves is written directly, because going through the AllowedCurves
            // setter would clear this flag.
            this.qojki = true;
            this.xkhrd = TlsParameters.defaultClientHelloMinSize;
            this.pskModes = TlsParameters.defaultPskModes;
            this.namedGroups = TlsParameters.defaultNamedGroups;
            // Goes through the kphqp setter, whose EnsureWritable check passes because a new
            // instance is never in use.
            this.kphqp = 2;
        }

        /// <summary>
        /// Makes a shallow, writable copy: arrays, lists and state objects are shared by reference,
        /// and isInUse is not copied, so the copy starts unlocked. Fields are assigned directly
        /// wherever a property setter would add side effects, for example allowedCurves, which
        /// leaves qojki to be copied on its own.
        /// </summary>
        public TlsParameters Clone()
        {
            return new TlsParameters
            {
                version = this.version,
                entity = this.entity,
                options = this.options,
                allowDeprecatedVersions = this.allowDeprecatedVersions,
                allowVulnerableSuites = this.allowVulnerableSuites,
                allowedSuites = this.allowedSuites,
                allowedCurves = this.allowedCurves,
                qojki = this.qojki,
                commonName = this.commonName,
                certificateVerifier = this.certificateVerifier,
                serverCertificateSelector = ((this.serverCertificateSelector == null || this.serverCertificateSelector.GetType() == typeof(galnovex.vyhnq)) ? null : this.serverCertificateSelector),
                certificates = this.certificates,
                certificateRequestHandler = this.certificateRequestHandler,
                session = this.session,
                sessionId = this.sessionId,
                acceptableAuthorities = this.acceptableAuthorities,
                certificatePolicy = this.certificatePolicy,
                temporaryRsaParameters = this.temporaryRsaParameters,
                ephemeralDhParameters = this.ephemeralDhParameters,
                minimumDhKeySize = this.minimumDhKeySize,
                preferredSuites = this.preferredSuites,
                ldrpo = this.auxiliaryFlag,
                signatureHashAlgorithm = this.signatureHashAlgorithm,
                signatureSchemes = this.signatureSchemes,
                attachedHandler = this.attachedHandler,
                symmetricCipherSuites = this.symmetricCipherSuites,
                cipherSuites = this.cipherSuites,
                cipherSuiteCodes = this.cipherSuiteCodes,
                applicationLayerProtocols = this.applicationLayerProtocols,
                chainMode = this.chainMode,
                certificateChainMode = this.certificateChainMode,
                pskModeOverride = this.pskModeOverride,
                pskModes = this.pskModes,
                namedGroups = this.namedGroups,
                kphqp = this.kphqp,
                enabledFlag = this.enabledFlag,
                vqfgp = this.vqfgp,
                supportedVersionOrder = this.supportedVersionOrder,
                xkhrd = this.xkhrd
            };
        }

        /// <summary>
        /// Returns a locked copy for a socket: the copy rejects changes through EnsureWritable,
        /// while this instance stays editable.
        /// </summary>
        internal TlsParameters zxyiq()
        {
            TlsParameters tlsParameters = this.Clone();
            tlsParameters.isInUse = true;
            return tlsParameters;
        }

        /// <summary>
        /// Called by most public setters before they store anything, so a rejected change leaves
        /// every field as it was.
        /// </summary>
        private void EnsureWritable()
        {
            if (this.isInUse)
            {
                throw new InvalidOperationException("Cannot change parameters that are being used for a socket at the moment.");
            }
        }

        internal bool fcrjp
        {
            get
            {
                return this.isInUse;
            }
        }
        public TlsVersion Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.EnsureWritable();
                this.version = value;
            }
        }

        public bool AllowDeprecatedVersions
        {
            get
            {
                return this.allowDeprecatedVersions;
            }
            set
            {
                this.EnsureWritable();
                this.allowDeprecatedVersions = value;
            }
        }

        /// <summary>
        /// Describes the protocol family for messages: exactly SSL30 gives "SSL", SSL30 together
        /// with other versions (for example TLS12 | SSL30) gives "TLS/SSL", and anything without
        /// SSL30 gives "TLS".
        /// </summary>
        internal string hngyp()
        {
            if (this.version != TlsVersion.SSL30)
            {
                if ((this.version & TlsVersion.SSL30) == TlsVersion.None)
                {
                    return "TLS";
                }
                return "TLS/SSL";
            }
            else
            {
                return "SSL";
            }
        }

        /// <summary>
        /// Keeps only the TLS 1.0 to 1.3 and SSL 3.0 bits of Version, and drops SSL 3.0 in
        /// FIPS-only mode; for example, TLS12 | TLS13 | SSL30 becomes TLS12 | TLS13 under FIPS.
        /// </summary>
        internal TlsVersion fnqkr()
        {
            if (!CryptoHelper.UseFipsAlgorithmsOnly)
            {
                return this.version & (TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12 | TlsVersion.TLS13 | TlsVersion.SSL30);
            }
            return this.version & (TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12 | TlsVersion.TLS13);
        }

        internal galnovex.welmm gnokn
        {
            get
            {
                return this.attachedHandler;
            }
            set
            {
                this.attachedHandler = value;
            }
        }

        /// <summary>
        /// True when a handler has been attached through gnokn.
        /// </summary>
        internal bool ifudx
        {
            get
            {
                return this.attachedHandler != null;
            }
        }
        public TlsConnectionEnd Entity
        {
            get
            {
                return this.entity;
            }
            set
            {
                this.EnsureWritable();
                this.entity = value;
            }
        }

        /// <summary>
        /// Read by pwwmw (DoNotCacheSessions) and fkxph (DisableExtendedMasterSecret).
        /// </summary>
        public TlsOptions Options
        {
            get
            {
                return this.options;
            }
            set
            {
                this.options = value;
            }
        }

        /// <summary>
        /// Derives the legacy suite flags actually offered from AllowedSuites. A fixed set of bits
        /// is cleared unless vulnerable suites are allowed, and another fixed set is cleared when
        /// galnovex.wlddy.dtbjr(16, 16) is false. Outside FIPS-only mode the result is returned as
        /// it stands; inside it, only 3DES suites survive when AES is unsupported, otherwise only
        /// the listed AES and 3DES suites.
        /// </summary>
        internal TlsCipherSuite aqszs()
        {
            TlsCipherSuite tlsCipherSuite = this.allowedSuites;
            if (!this.allowVulnerableSuites)
            {
                tlsCipherSuite &= (TlsCipherSuite)(-723354L);
            }
            if (!galnovex.wlddy.dtbjr(16, 16))
            {
                tlsCipherSuite &= (TlsCipherSuite)(-4499201580859393L);
            }
            if (!CryptoHelper.UseFipsAlgorithmsOnly)
            {
                return tlsCipherSuite;
            }
            if (!SymmetricKeyAlgorithm.IsSupported(SymmetricKeyAlgorithmId.AES))
            {
                return tlsCipherSuite & (TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA);
            }
            return tlsCipherSuite & (TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.ECDHE_ECDSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.DHE_DSS_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA | TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA);
        }

        public bool AllowVulnerableSuites
        {
            get
            {
                return this.allowVulnerableSuites;
            }
            set
            {
                this.EnsureWritable();
                this.allowVulnerableSuites = value;
            }
        }

        /// <summary>
        /// Raw flags as set; handshake code should read them through aqszs, which applies the
        /// vulnerability and FIPS filters.
        /// </summary>
        public TlsCipherSuite AllowedSuites
        {
            get
            {
                return this.allowedSuites;
            }
            set
            {
                this.EnsureWritable();
                this.allowedSuites = value;
            }
        }

        /// <summary>
        /// Setting this marks the curves as user-chosen by clearing qojki, even if the new value
        /// equals the default.
        /// </summary>
        public TlsEllipticCurve AllowedCurves
        {
            get
            {
                return this.allowedCurves;
            }
            set
            {
                this.EnsureWritable();
                this.allowedCurves = value;
                this.qojki = false;
            }
        }

        internal bool qojki
        {
            get
            {
                return this.useDefaultCurves;
            }
            set
            {
                this.useDefaultCurves = value;
            }
        }

        /// <summary>
        /// Negative values are stored as 0; for example, -5 becomes 0. The constructor's value is
        /// 2.
        /// </summary>
        internal int kphqp
        {
            get
            {
                return this.countSetting;
            }
            set
            {
                this.EnsureWritable();
                this.countSetting = ((value < 0) ? 0 : value);
            }
        }

        /// <summary>
        /// Checks every entry before changing anything, so a null, unsupported or duplicate entry
        /// throws ArgumentException with the instance untouched. An empty array is accepted, and
        /// oqveq later rejects it. The argument validation runs before EnsureWritable, so bad input
        /// on a locked copy reports ArgumentException first.
        /// </summary>
        public void SetSymmetricCipherSuites(params TlsSymmetricCipherSuite[] schemes)
        {
            if (schemes == null)
            {
                throw new ArgumentNullException("schemes");
            }
            // Receives one converted suite per entry, in input order, through bxvus, and becomes
            // cipherSuites.
            StandardCipherSuite[] array = new StandardCipherSuite[schemes.Length];
            galnovex.bxvus<StandardCipherSuite, galnovex.nmbwx<StandardCipherSuite>> bxvus = galnovex.dvpkv.isrrz<Rebex.Net.Tls13.StandardCipherSuite>(array);
            for (int i = 0; i < schemes.Length; i++)
            {
                TlsSymmetricCipherSuite tlsSymmetricCipherSuite = schemes[i];
                if (tlsSymmetricCipherSuite == null)
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("The 'schemes' array contains a null item at index {0}.", i), "schemes");
                }
                // Converts the public wrapper to the internal suite; NoValue marks a name that has
                // no internal suite.
                galnovex.rhmoy<StandardCipherSuite> rhmoy = tlsSymmetricCipherSuite.esgkf();
                if (rhmoy.NoValue)
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("Unsupported cipher suite '{0}'.", tlsSymmetricCipherSuite), "schemes");
                }
                Rebex.Net.Tls13.StandardCipherSuite standardCipherSuite = rhmoy.Value();
                // ywxic finds a suite already added by nfvgm, so the same suite given twice is
                // rejected.
                if (bxvus.ywxic(standardCipherSuite))
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("Duplicate cipher suite '{0}'.", tlsSymmetricCipherSuite), "schemes");
                }
                bxvus.nfvgm(standardCipherSuite);
            }
            this.EnsureWritable();
            // Cloned so that later changes to the caller's array cannot alter the stored list.
            this.symmetricCipherSuites = (TlsSymmetricCipherSuite[])schemes.Clone();
            this.cipherSuites = array;
            // Codes are rebuilt from the new suites so that the three arrays stay aligned by
            // index.
            this.cipherSuiteCodes = this.cipherSuites.Select(TlsParameters.suiteToCode).ToArray<ushort>();
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored suites through it.
        /// </summary>
        public IEnumerable<TlsSymmetricCipherSuite> GetSymmetricCipherSuites()
        {
            return (TlsSymmetricCipherSuite[])this.symmetricCipherSuites.Clone();
        }

        /// <summary>
        /// Gives the handshake the TLS 1.3 suites and their wire codes. An empty list always
        /// throws. Outside FIPS-only mode the stored arrays are used as they are; inside it, they
        /// are also used as they are when ChaCha20 is absent and galnovex.wlddy.qpyhf holds.
        /// Otherwise the list is filtered, for example AES-128-GCM plus ChaCha20 becomes just
        /// AES-128-GCM.
        /// </summary>
        internal TlsParameters.ivzoy oqveq()
        {
            if (this.cipherSuites.Length == 0)
            {
                throw new TlsException((galnovex.fsdzm)2, (galnovex.mdqmh)40, "All usable cipher suites have been disabled.", null);
            }
            if (!CryptoHelper.UseFipsAlgorithmsOnly)
            {
                return new TlsParameters.ivzoy(this.cipherSuites, this.cipherSuiteCodes);
            }
            if (!(Array.IndexOf<StandardCipherSuite>(this.cipherSuites, StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256) > -1) && galnovex.wlddy.qpyhf)
            {
                return new TlsParameters.ivzoy(this.cipherSuites, this.cipherSuiteCodes);
            }
            // When qpyhf is false the filter removes every suite, so the check below throws even
            // if AES suites were configured.
            StandardCipherSuite[] array = this.cipherSuites.Where(TlsParameters.isFipsUsableSuite).ToArray<StandardCipherSuite>();
            if (array.Length == 0)
            {
                throw new TlsException((galnovex.fsdzm)2, (galnovex.mdqmh)40, "All usable cipher suites have been disabled.", null);
            }
            // Codes are derived again from the filtered array so that they stay parallel to it.
            ushort[] array2 = array.Select(TlsParameters.suiteToCode).ToArray<ushort>();
            return new TlsParameters.ivzoy(array, array2);
        }

        /// <summary>
        /// Returns the public wrappers kept alongside the internal modes.
        /// </summary>
        public IEnumerable<TlsPskKeyExchangeMode> GetPskKeyExchangeModes()
        {
            return this.pskModes.sxtab.bavyf();
        }

        /// <summary>
        /// Converts each mode and rejects null entries and duplicates before EnsureWritable, so a
        /// failure leaves the current modes in place. An empty array is accepted.
        /// </summary>
        public void SetPskKeyExchangeModes(params TlsPskKeyExchangeMode[] pskKeyExchangeModes)
        {
            if (pskKeyExchangeModes == null)
            {
                throw new ArgumentNullException("pskKeyExchangeModes");
            }
            PskKeyExchangeMode[] array = new PskKeyExchangeMode[pskKeyExchangeModes.Length];
            for (int i = 0; i < pskKeyExchangeModes.Length; i++)
            {
                TlsPskKeyExchangeMode tlsPskKeyExchangeMode = pskKeyExchangeModes[i];
                if (tlsPskKeyExchangeMode == null)
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("The 'pskKeyExchangeModes' array contains a null item at index {0}.", i), "pskKeyExchangeModes");
                }
                PskKeyExchangeMode mode = tlsPskKeyExchangeMode.mzlkz();
                // Only the slots already filled (0 to i-1) are searched, so the unfilled default
                // slots cannot match.
                if (galnovex.eyczm.ruzyn<PskKeyExchangeMode>(array, 0, i).tsqwi(mode))
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("Duplicate PSK key exchange mode '{0}'.", tlsPskKeyExchangeMode), "pskKeyExchangeModes");
                }
                array[i] = mode;
            }
            this.EnsureWritable();
            // Internal modes and public wrappers are stored as a parallel pair in one lrwgo.
            this.pskModes = new TlsParameters.lrwgo(array, pskKeyExchangeModes);
        }

        /// <summary>
        /// Goes through GetCryptoState, so reading the groups can trigger a refresh when the
        /// generation has changed.
        /// </summary>
        public IEnumerable<TlsNamedGroup> GetNamedGroups()
        {
            return this.GetNamedGroupsState().lizic.bavyf();
        }

        /// <summary>
        /// Validates all entries before EnsureWritable and keeps the caller's order. The new state
        /// is marked as non-default and keeps the current generation, so a later refresh only
        /// re-evaluates availability and never swaps in the built-in list.
        /// </summary>
        public void SetNamedGroups(params TlsNamedGroup[] namedGroups)
        {
            if (namedGroups == null)
            {
                throw new ArgumentNullException("namedGroups");
            }
            SignedTlsNamedGroup[] array = new SignedTlsNamedGroup[namedGroups.Length];
            for (int i = 0; i < namedGroups.Length; i++)
            {
                TlsNamedGroup tlsNamedGroup = namedGroups[i];
                if (tlsNamedGroup == null)
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("The 'namedGroups' array contains a null item at index {0}.", i), "namedGroups");
                }
                // ujebj gives the identifier that the duplicate check compares and that is stored
                // in the state.
                SignedTlsNamedGroup id = tlsNamedGroup.ujebj();
                // array.Contains also sees the unfilled slots, but they hold null, which no group
                // equals.
                if (array.Contains(id))
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("Duplicate named group '{0}'.", tlsNamedGroup.Name), "namedGroups");
                }
                array[i] = id;
            }
            this.EnsureWritable();
            lock (this.syncRoot)
            {
                this.namedGroups = new TlsParameters.raviv(namedGroups, array, false, this.namedGroups.kwlmh);
            }
        }

        /// <summary>
        /// Reads through GetCryptoState, so the state may be refreshed first.
        /// </summary>
        public IEnumerable<TlsSignatureScheme> GetSignatureSchemes()
        {
            return this.GetSignatureSchemesState().mietw.bavyf();
        }

        /// <summary>
        /// Rejects null entries and duplicates, each entry being compared with the entries before
        /// it. The state is marked as non-default and keeps its current generation, as
        /// SetNamedGroups does.
        /// </summary>
        public void SetSignatureSchemes(params TlsSignatureScheme[] signatureSchemes)
        {
            if (signatureSchemes == null)
            {
                throw new ArgumentNullException("signatureSchemes");
            }
            for (int i = 0; i < signatureSchemes.Length; i++)
            {
                TlsSignatureScheme tlsSignatureScheme = signatureSchemes[i];
                if (tlsSignatureScheme == null)
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("The 'signatureSchemes' array contains a null item at index {0}.", i), "signatureSchemes");
                }
                if (i > 0 && (galnovex.eyczm.ruzyn<TlsSignatureScheme>(signatureSchemes, 0, i)).tsqwi(tlsSignatureScheme))
                {
                    throw new ArgumentException(galnovex.vsbil.yaxws("Duplicate signature scheme '{0}'.", tlsSignatureScheme), "signatureSchemes");
                }
            }
            this.EnsureWritable();
            lock (this.syncRoot)
            {
                // The tstzy constructor builds a dictionary keyed by each scheme's bcucl value;
                // ToDictionary throws ArgumentException if two schemes share one.
                this.signatureSchemes = new TlsParameters.tstzy(signatureSchemes, false, this.signatureSchemes.zolbc);
            }
        }

        /// <summary>
        /// Internal access to the refreshed named-group state, for handshake code.
        /// </summary>
        internal TlsParameters.raviv cbnqj()
        {
            return this.GetNamedGroupsState();
        }

        /// <summary>
        /// Replaces the named-group state with p0 as given, under syncRoot, without the validation
        /// that SetNamedGroups performs.
        /// </summary>
        internal void nvsml(TlsParameters.raviv p0)
        {
            lock (this.syncRoot)
            {
                this.namedGroups = p0;
            }
        }

        /// <summary>
        /// With xxzbh set, only psk_dhe_ke is offered whatever was configured; otherwise the
        /// configured internal modes are returned.
        /// </summary>
        internal galnovex.ajaat<PskKeyExchangeMode> bqtou()
        {
            if (!this.xxzbh)
            {
                return this.pskModes.uxppk;
            }
            return PskKeyExchangeMode.psk_dhe_ke;
        }

        internal TlsParameters.tstzy tsfhg()
        {
            return this.GetSignatureSchemesState();
        }

        /// <summary>
        /// Defaults to SHA256.
        /// </summary>
        internal SignatureHashAlgorithm qtobw
        {
            get
            {
                return this.signatureHashAlgorithm;
            }
            set
            {
                this.EnsureWritable();
                this.signatureHashAlgorithm = value;
            }
        }

        /// <summary>
        /// Returns a copy of the stored array.
        /// </summary>
        public ICollection<TlsCipherSuite> GetPreferredSuites()
        {
            return (TlsCipherSuite[])this.preferredSuites.Clone();
        }

        public void SetPreferredSuites(params TlsCipherSuite[] suites)
        {
            if (suites == null)
            {
                throw new ArgumentNullException("suites");
            }
            this.preferredSuites = suites;
        }

        public string CommonName
        {
            get
            {
                return this.commonName;
            }
            set
            {
                this.EnsureWritable();
                this.commonName = value;
            }
        }

        public ICertificateVerifier CertificateVerifier
        {
            get
            {
                return this.certificateVerifier;
            }
            // null restores the default verifier: Default is stored, not null.
            set
            {
                this.EnsureWritable();
                if (value == null)
                {
                    value = Rebex.Net.CertificateVerifier.Default;
                }
                this.certificateVerifier = value;
            }
        }

        /// <summary>
        /// Installs the shared galnovex.vyhnq.fakcz selector on first read when none is set; dungn
        /// and Clone recognize that instance and treat it as "no custom selector".
        /// </summary>
        internal galnovex.fzgyy yktrf
        {
            get
            {
                return this.serverCertificateSelector ?? (this.serverCertificateSelector = galnovex.vyhnq.fakcz);
            }
            set
            {
                this.EnsureWritable();
                this.serverCertificateSelector = value;
            }
        }

        /// <summary>
        /// Starts from the static default at construction time; this setter applies no clamp,
        /// unlike the static option.
        /// </summary>
        internal int xkhrd
        {
            get
            {
                return this.clientHelloMinSize;
            }
            set
            {
                this.clientHelloMinSize = value;
            }
        }

        /// <summary>
        /// Reads the first chain of qkalw, or null when there is none; setting a chain replaces the
        /// list with a one-element array, and setting null replaces it with the shared empty array.
        /// </summary>
        public CertificateChain Certificate
        {
            get
            {
                CertificateChain[] array = this.certificates;
                if (array == null || array.Length == 0)
                {
                    return null;
                }
                return array[0];
            }
            set
            {
                this.EnsureWritable();
                if (value == null)
                {
                    this.certificates = TlsParameters.flavu;
                    return;
                }
                this.certificates = new CertificateChain[]
                {
                    value
                };
            }
        }

        /// <summary>
        /// Never returns null: a null list is replaced with the shared empty array on first read.
        /// </summary>
        internal CertificateChain[] qkalw
        {
            get
            {
                return this.certificates ?? (this.certificates = TlsParameters.flavu);
            }
            set
            {
                this.EnsureWritable();
                this.certificates = value;
            }
        }

        /// <summary>
        /// Null stores the NoCertificate handler, so the getter never returns null.
        /// </summary>
        public ICertificateRequestHandler CertificateRequestHandler
        {
            get
            {
                return this.certificateRequestHandler;
            }
            set
            {
                this.EnsureWritable();
                if (value == null)
                {
                    value = Rebex.Net.CertificateRequestHandler.NoCertificate;
                }
                this.certificateRequestHandler = value;
            }
        }

        /// <summary>
        /// The Obsolete attribute with true as its second argument makes any compiled use of this
        /// property an error.
        /// </summary>
        [Obsolete("SessionID property has been deprecated and will be removed. Use the Session property instead.", true), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string SessionID
        {
            get
            {
                return this.sessionId;
            }
            set
            {
                this.EnsureWritable();
                if (value == null)
                {
                    this.sessionId = null;
                    return;
                }
                this.sessionId = value;
            }
        }

        /// <summary>
        /// An explicit session wins; otherwise a session is built from the legacy session ID string
        /// through TlsSession.uucvk, and with neither set the result is null.
        /// </summary>
        public TlsSession Session
        {
            get
            {
                if (this.session != null)
                {
                    return this.session;
                }
                if (this.sessionId != null)
                {
                    return TlsSession.uucvk(this.sessionId);
                }
                return null;
            }
            set
            {
                this.EnsureWritable();
                if (value == null)
                {
                    this.session = null;
                    return;
                }
                this.session = value;
            }
        }

        /// <summary>
        /// May be null; yhgwh supplies an empty array instead.
        /// </summary>
        public DistinguishedName[] AcceptableAuthorities
        {
            get
            {
                return this.acceptableAuthorities;
            }
            set
            {
                this.EnsureWritable();
                this.acceptableAuthorities = value;
            }
        }

        internal DistinguishedName[] yhgwh()
        {
            return this.acceptableAuthorities ?? TlsParameters.zjgce;
        }

        public TlsCertificatePolicy CertificatePolicy
        {
            get
            {
                return this.certificatePolicy;
            }
            set
            {
                this.EnsureWritable();
                this.certificatePolicy = value;
            }
        }

        public DiffieHellmanParameters EphemeralDiffieHellmanParameters
        {
            get
            {
                return this.ephemeralDhParameters;
            }
            set
            {
                this.EnsureWritable();
                this.ephemeralDhParameters = value;
            }
        }

        /// <summary>
        /// Accepts 512 to 16384 inclusive; for example, 511 and 16385 throw and 2048 is stored.
        /// </summary>
        public int MinimumDiffieHellmanKeySize
        {
            get
            {
                return this.minimumDhKeySize;
            }
            set
            {
                if (value < 512 || value > 16384)
                {
                    throw galnovex.dbrab.jsxtt("value", value, "Unsupported key size.");
                }
                this.minimumDhKeySize = value;
            }
        }

        public RSAParameters TemporaryRSAParameters
        {
            get
            {
                return this.temporaryRsaParameters;
            }
            set
            {
                this.EnsureWritable();
                this.temporaryRsaParameters = value;
            }
        }

        /// <summary>
        /// Null stores the shared empty list; any other array is cloned, so later changes by the
        /// caller do not reach the stored list.
        /// </summary>
        public void SetApplicationLayerProtocols(params string[] value)
        {
            this.EnsureWritable();
            this.applicationLayerProtocols = ((value == null) ? TlsParameters.cfuco : ((string[])value.Clone()));
        }

        /// <summary>
        /// An empty list returns the shared empty array; otherwise callers get a copy.
        /// </summary>
        public string[] GetApplicationLayerProtocols()
        {
            return (string[])((this.applicationLayerProtocols.Length == 0) ? TlsParameters.cfuco : this.applicationLayerProtocols.Clone());
        }

        internal bool ldrpo
        {
            get
            {
                return this.auxiliaryFlag;
            }
            set
            {
                this.auxiliaryFlag = value;
            }
        }

        /// <summary>
        /// When true, bqtou offers only psk_dhe_ke.
        /// </summary>
        internal bool xxzbh
        {
            get
            {
                return this.pskModeOverride;
            }
            set
            {
                this.pskModeOverride = value;
            }
        }

        /// <summary>
        /// The setter stores a copy of the given array, or null; the getter returns the stored
        /// array itself, and frnoh copies it before handing it out.
        /// </summary>
        internal TlsVersion[] qlxkg
        {
            get
            {
                return this.supportedVersionOrder;
            }
            set
            {
                this.supportedVersionOrder = ((value == null) ? null : value.ToArray<TlsVersion>());
            }
        }

        internal bool qkcme
        {
            get
            {
                return this.enabledFlag;
            }
            set
            {
                this.EnsureWritable();
                this.enabledFlag = value;
            }
        }

        /// <summary>
        /// Sets a tuning option by key. The three htqxy flags and the ClientHello minimum size are
        /// static, so they affect all instances, while nxrvt sets this instance's version order. A
        /// null or unknown key throws InvalidOperationException; a value of the wrong type fails
        /// its cast, and a null value for a bool option fails the unboxing.
        /// </summary>
        void galnovex.dyzux.vthwl(string p0, object p1)
        {
            string text = p0;
            if (text != null)
            {
                if (text == TlsParameters.PreferTaskBasedCoreOption)
                {
                    galnovex.htqxy.yzzij = (bool)p1;
                    return;
                }
                if (text == TlsParameters.nxrvt)
                {
                    // A value that is not a TlsVersion array fails the cast; the qlxkg setter
                    // copies the array that is given.
                    this.qlxkg = (TlsVersion[])p1;
                    return;
                }
                if (text == TlsParameters.AllowAsyncResultOption)
                {
                    galnovex.htqxy.yxqbt = (bool)p1;
                    return;
                }
                if (text == TlsParameters.SimpleDataFlowOption)
                {
                    galnovex.htqxy.ichqm = (bool)p1;
                    return;
                }
                if (text == TlsParameters.ClientHelloMinSizeOption)
                {
                    // Values below -1 are raised to -1; for example, -10 is stored as -1 and 600
                    // as 600. Only instances created afterwards pick up the new default.
                    TlsParameters.defaultClientHelloMinSize = Math.Max(-1, (int)p1);
                    return;
                }
            }
            throw new InvalidOperationException("Unsupported option.");
        }

        /// <summary>
        /// Reads a tuning option by key with the same keys as vthwl; an unknown or null key throws
        /// InvalidOperationException.
        /// </summary>
        object galnovex.dyzux.frnoh(string p0)
        {
            string text = p0;
            if (text != null)
            {
                if (text == TlsParameters.PreferTaskBasedCoreOption)
                {
                    return galnovex.htqxy.yzzij;
                }
                if (text == TlsParameters.nxrvt)
                {
                    if (this.qlxkg != null)
                    {
                        // Returns a copy, so the caller cannot change the stored order.
                        return this.qlxkg.ToArray<TlsVersion>();
                    }
                    return null;
                }
                else
                {
                    if (text == TlsParameters.AllowAsyncResultOption)
                    {
                        return galnovex.htqxy.yxqbt;
                    }
                    if (text == TlsParameters.SimpleDataFlowOption)
                    {
                        return galnovex.htqxy.ichqm;
                    }
                    if (text == TlsParameters.ClientHelloMinSizeOption)
                    {
                        return TlsParameters.defaultClientHelloMinSize;
                    }
                }
            }
            throw new InvalidOperationException("Unsupported option.");
        }

        /// <summary>
        /// For a server only, throws when any configured chain has a leaf certificate without a
        /// private key; null chains and null leaves are skipped here, unlike in cczvm.
        /// </summary>
        internal void mlzaw()
        {
            if (this.Entity != TlsConnectionEnd.Server)
            {
                return;
            }
            CertificateChain[] array = this.certificates;
            if (array == null)
            {
                return;
            }
            foreach (CertificateChain certificateChain in array)
            {
                if (certificateChain != null && certificateChain.LeafCertificate != null && !certificateChain.LeafCertificate.HasPrivateKey())
                {
                    throw new TlsException((galnovex.fsdzm)2, (galnovex.mdqmh)40, "Specified server certificate has no associated private key.", null);
                }
            }
        }

        /// <summary>
        /// For a server only, validates p0 through cczvm and reports failures as TlsException.
        /// </summary>
        internal void ogbec(galnovex.twqcv<CertificateChain> p0)
        {
            if (this.Entity != TlsConnectionEnd.Server)
            {
                return;
            }
            TlsParameters.cczvm(p0, message => new TlsException((galnovex.fsdzm)2, (galnovex.mdqmh)40, message, null));
        }

        /// <summary>
        /// Stricter check of a server certificate list, where p1 turns each message into the
        /// exception to throw. It fails when p0.uvgli holds, or when a chain is null, contains a
        /// null certificate, or has a leaf without a private key; the index in the message
        /// identifies the chain.
        /// </summary>
        internal static void cczvm(galnovex.twqcv<CertificateChain> p0, Func<string, Exception> p1)
        {
            if (p0.uvgli)
            {
                throw p1("Server certificate was not specified.");
            }
            for (int i = 0; i < p0.Length; i++)
            {
                CertificateChain certificateChain = p0[i];
                if (certificateChain == null)
                {
                    throw p1(galnovex.vsbil.yaxws("Server certificate at index {0} is null.", i));
                }
                // Runs before the private key check, so the leaf read on the next step is not
                // null.
                if (certificateChain.Any((Certificate cert) => cert == null))
                {
                    throw p1(galnovex.vsbil.yaxws("Server certificate at index {0} is invalid.", i));
                }
                if (!certificateChain.LeafCertificate.HasPrivateKey())
                {
                    throw p1(galnovex.vsbil.yaxws("Server certificate at index {0} has no associated private key.", i));
                }
            }
        }

        /// <summary>
        /// With no custom selector (null, or the shared default that yktrf installs), the
        /// certificate in p0.wpmhi is copied to p0.hgcdn; a custom selector decides through its
        /// yqzwt instead.
        /// </summary>
        internal void dungn(galnovex.nelnu p0)
        {
            if (p0 == null)
            {
                throw new ArgumentNullException("clientHelloInfo");
            }
            // Compares references, so only the exact shared default instance counts as "no custom
            // selector".
            if (this.serverCertificateSelector == null || (object)this.serverCertificateSelector == (object)galnovex.vyhnq.fakcz)
            {
                p0.hgcdn = p0.wpmhi;
                return;
            }
            this.yktrf.yqzwt(p0);
        }

        /// <summary>
        /// Maps the public mode to the internal galnovex.bjshz value read by fbrst and keeps both
        /// fields in step.
        /// </summary>
        public TlsCertificateChainMode CertificateChainMode
        {
            get
            {
                return this.certificateChainMode;
            }
            set
            {
                switch (value)
                {
                case TlsCertificateChainMode.WithoutRoot:
                    this.chainMode = galnovex.bjshz.bmiud;
                    break;
                case TlsCertificateChainMode.LeafOnly:
                    this.chainMode = galnovex.bjshz.bptku;
                    break;
                case TlsCertificateChainMode.SuppliedChain:
                    this.chainMode = galnovex.bjshz.houqn;
                    break;
                default:
                    // An undefined value throws before either field is written, so both keep their
                    // previous values.
                    throw galnovex.dbrab.jsxtt("value", value, "Argument is out of range of valid values.");
                }
                this.certificateChainMode = value;
            }
        }

        internal galnovex.bjshz fbrst
        {
            get
            {
                return this.chainMode;
            }
        }

        internal galnovex.shwau vqfgp
        {
            get
            {
                return this.sessionCache;
            }
            set
            {
                this.sessionCache = value;
            }
        }

        /// <summary>
        /// Returns null when DoNotCacheSessions is set; otherwise the instance's own cache, or the
        /// shared galnovex.xtdaa.rppgt when none is set.
        /// </summary>
        internal galnovex.shwau pwwmw()
        {
            if ((this.options & TlsOptions.DoNotCacheSessions) != TlsOptions.None)
            {
                return null;
            }
            return this.vqfgp ?? galnovex.xtdaa.rppgt;
        }

        /// <summary>
        /// True when AsymmetricKeyAlgorithm.wegnf, called with p0, p1 and 0, returns
        /// galnovex.xzdhc.omefq.
        /// </summary>
        internal bool uscpi(AsymmetricKeyAlgorithmId p0, string p1)
        {
            return AsymmetricKeyAlgorithm.wegnf(p0, p1, 0) == galnovex.xzdhc.omefq;
        }

        /// <summary>
        /// Accepts p0 only if galnovex.plelp.lvekb can read its curves and algorithm name, all of
        /// those curves are in AllowedCurves, and galnovex.plelp.qqned accepts them for protocol
        /// p1. For example, NistP384 passes the curve test with the default curves, but fails it
        /// once AllowedCurves is set to NistP256 alone.
        /// </summary>
        internal bool bgcyr(galnovex.oirzl p0, TlsProtocol p1)
        {
            TlsEllipticCurve allAsECCSupportedCurves;
            string publicKeyAlgorithmName;
            string text;
            int num;
            return galnovex.plelp.lvekb(p0, out allAsECCSupportedCurves, out publicKeyAlgorithmName, out text, out num) && (allAsECCSupportedCurves & this.AllowedCurves) == allAsECCSupportedCurves && galnovex.plelp.qqned(p1, allAsECCSupportedCurves, publicKeyAlgorithmName);
        }

        /// <summary>
        /// Extended master secret is used when DisableExtendedMasterSecret is not set and
        /// AsymmetricKeyAlgorithm.rbppt() holds.
        /// </summary>
        internal bool fkxph()
        {
            return (this.options & TlsOptions.DisableExtendedMasterSecret) == TlsOptions.None && AsymmetricKeyAlgorithm.rbppt();
        }

        /// <summary>
        /// The defaults are the three TLS 1.3 suites (FIPS-only mode drops ChaCha20 where the list is
        /// read). Codes and public wrappers are derived from the same array so all three stay
        /// aligned by index.
        /// </summary>
        private static void InitDefaultCipherSuites()
        {
            TlsParameters.defaultCipherSuites = new StandardCipherSuite[]
            {
                TlsSymmetricCipherSuite.TLS_AES_128_GCM_SHA256.esgkf().Value(),
                TlsSymmetricCipherSuite.TLS_AES_256_GCM_SHA384.esgkf().Value(),
                TlsSymmetricCipherSuite.TLS_CHACHA20_POLY1305_SHA256.esgkf().Value()
            };
            TlsParameters.defaultCipherSuiteCodes = TlsParameters.defaultCipherSuites.Select(TlsParameters.suiteToCode).ToArray<ushort>();
            // Each public wrapper is created from the name string of its enum member.
            TlsParameters.defaultSymmetricCipherSuites = TlsParameters.defaultCipherSuites.Select(suite => new TlsSymmetricCipherSuite(suite.ToString())).ToArray<TlsSymmetricCipherSuite>();
        }

        /// <summary>
        /// Builds the default named groups from what the platform supports. When
        /// TlsNamedGroup.koimn() is false the list is empty. When X25519 is available the list is
        /// X25519, secp256r1 and secp384r1; otherwise it is secp256r1, secp384r1 and secp521r1, and
        /// any unavailable group is skipped. For example, X25519 and secp256r1 without secp384r1
        /// give two entries.
        /// </summary>
        private static TlsParameters.raviv CreateDefaultNamedGroups(TlsParameters.raviv p0, int p1)
        {
            TlsParameters.raviv raviv;
            if (!TlsNamedGroup.koimn())
            {
                raviv = new TlsParameters.raviv(galnovex.twqcv<TlsNamedGroup>.nmkwy, galnovex.twqcv<SignedTlsNamedGroup>.nmkwy, true, p1);
            }
            else
            {
                // Three slots suffice, because each branch adds at most three groups.
                TlsNamedGroup[] array = new TlsNamedGroup[3];
                int num = 0;
                if (TlsNamedGroup.X25519.IsAvailable)
                {
                    array[num++] = TlsNamedGroup.X25519;
                    if (TlsNamedGroup.Secp256r1.IsAvailable)
                    {
                        array[num++] = TlsNamedGroup.Secp256r1;
                    }
                    if (TlsNamedGroup.Secp384r1.IsAvailable)
                    {
                        array[num++] = new TlsNamedGroup(TlsNamedGroup.Secp384r1.Name, false);
                    }
                }
                else
                {
                    if (TlsNamedGroup.Secp256r1.IsAvailable)
                    {
                        array[num++] = TlsNamedGroup.Secp256r1;
                    }
                    if (TlsNamedGroup.Secp384r1.IsAvailable)
                    {
                        array[num++] = new TlsNamedGroup(TlsNamedGroup.Secp384r1.Name, false);
                    }
                    if (TlsNamedGroup.Secp521r1.IsAvailable)
                    {
                        array[num++] = new TlsNamedGroup(TlsNamedGroup.Secp521r1.Name, false);
                    }
                }
                // Only the first num slots are filled, so both lists are built from that prefix.
                galnovex.twqcv<TlsNamedGroup> groups = galnovex.eyczm.ruzyn<TlsNamedGroup>(array, 0, num);
                SignedTlsNamedGroup[] array2 = groups.Select(group => group.ujebj()).ToArray<SignedTlsNamedGroup>();
                raviv = new TlsParameters.raviv(groups, array2, true, p1);
            }
            // Publishes the new state only if the static still holds p0, so among concurrent
            // refreshes only the first replaces the shared default.
            Interlocked.CompareExchange<TlsParameters.raviv>(ref TlsParameters.defaultNamedGroups, raviv, p0);
            return raviv;
        }

        /// <summary>
        /// The default PSK mode is psk_dhe_ke alone, stored as an internal value paired with its
        /// public wrapper.
        /// </summary>
        private static void InitDefaultPskModes()
        {
            TlsParameters.defaultPskModes = new TlsParameters.lrwgo(new PskKeyExchangeMode[]
            {
                PskKeyExchangeMode.psk_dhe_ke
            }, new TlsPskKeyExchangeMode[]
            {
                TlsPskKeyExchangeMode.Psk_dhe_ke
            });
        }

        /// <summary>
        /// Builds the default list of 15 signature schemes: ECDSA and RSA-PSS first, then eqwth,
        /// yppfo and krqca, then RSA PKCS#1 with SHA-2, and the SHA-1 schemes last. It is published
        /// like the named groups.
        /// </summary>
        private static TlsParameters.tstzy CreateDefaultSignatureSchemes(TlsParameters.tstzy p0, int p1)
        {
            TlsParameters.tstzy p2 = new TlsParameters.tstzy(new TlsSignatureScheme[]
            {
                TlsSignatureScheme.Ecdsa_secp256r1_sha256,
                TlsSignatureScheme.Ecdsa_secp384r1_sha384,
                TlsSignatureScheme.Ecdsa_secp521r1_sha512,
                TlsSignatureScheme.Rsa_pss_rsae_sha256,
                TlsSignatureScheme.Rsa_pss_rsae_sha384,
                TlsSignatureScheme.Rsa_pss_rsae_sha512,
                TlsSignatureScheme.eqwth,
                TlsSignatureScheme.yppfo,
                TlsSignatureScheme.krqca,
                TlsSignatureScheme.Rsa_pkcs1_sha256,
                TlsSignatureScheme.Rsa_pkcs1_sha384,
                TlsSignatureScheme.Rsa_pkcs1_sha512,
                TlsSignatureScheme.Ecdsa_sha1,
                TlsSignatureScheme.Rsa_pkcs1_sha1,
                TlsSignatureScheme.Dsa_sha1
            }, true, p1);
            // Replaces the shared default only if it is still p0.
            Interlocked.CompareExchange<TlsParameters.tstzy>(ref TlsParameters.defaultSignatureSchemes, p2, p0);
            return p2;
        }

        private TlsParameters.raviv GetNamedGroupsState()
        {
            return this.GetCryptoState().bczaw;
        }

        /// <summary>
        /// Under syncRoot, asks CryptoHelper.yvtvi about each state's generation; when it returns
        /// true, that state is rebuilt with the number it writes back through ref. Both results are
        /// returned together, so callers get a matching pair of states.
        /// </summary>
        private TlsParameters.beujg GetCryptoState()
        {
            TlsParameters.beujg result;
            lock (this.syncRoot)
            {
                TlsParameters.raviv raviv = this.namedGroups;
                int num = raviv.kwlmh;
                if (CryptoHelper.yvtvi(ref num))
                {
                    raviv = this.RefreshNamedGroups(num);
                }
                TlsParameters.tstzy tstzy = this.signatureSchemes;
                int zolbc = tstzy.zolbc;
                if (CryptoHelper.yvtvi(ref zolbc))
                {
                    tstzy = this.RefreshSignatureSchemes(zolbc);
                }
                result = new TlsParameters.beujg(raviv, tstzy);
            }
            return result;
        }

        /// <summary>
        /// A default state whose mietw.uvgli holds is replaced by a freshly built default list; any
        /// other state keeps its list and only gets the new generation, which rebuilds the derived
        /// TLS 1.3 and lookup tables. TlsSignatureScheme.hsqad runs before either path.
        /// </summary>
        private TlsParameters.tstzy RefreshSignatureSchemes(int p0)
        {
            TlsParameters.tstzy tstzy = this.signatureSchemes;
            TlsSignatureScheme.hsqad();
            TlsParameters.tstzy tstzy2;
            if (tstzy.mietw.uvgli && tstzy.evipa)
            {
                tstzy2 = TlsParameters.CreateDefaultSignatureSchemes(tstzy, p0);
            }
            else
            {
                tstzy2 = tstzy.bdkwi(p0);
            }
            // A rebuilt default list is offered back to the shared static, as for named groups.
            if (tstzy2.evipa)
            {
                Interlocked.CompareExchange<TlsParameters.tstzy>(ref TlsParameters.defaultSignatureSchemes, tstzy2, tstzy);
            }
            // Always stored on this instance, whether or not the shared default was replaced.
            this.signatureSchemes = tstzy2;
            return tstzy2;
        }

        /// <summary>
        /// Same flow as RefreshSignatureSchemes for named groups: a default state whose list
        /// reports uvgli is rebuilt from platform availability, and any other state is re-created
        /// with the new generation so the available groups are filtered again. TlsNamedGroup.bwewo
        /// runs first.
        /// </summary>
        private TlsParameters.raviv RefreshNamedGroups(int p0)
        {
            TlsParameters.raviv raviv = this.namedGroups;
            TlsNamedGroup.bwewo();
            TlsParameters.raviv raviv2;
            if (raviv.xahbu && raviv.lizic.uvgli)
            {
                this.namedGroups = TlsParameters.CreateDefaultNamedGroups(raviv, p0);
                raviv2 = this.namedGroups;
            }
            else
            {
                raviv2 = this.namedGroups.kxjgg(p0);
            }
            // A default state is offered to the static only if the static still holds the old one;
            // when CreateDefaultNamedGroups has already swapped it, this call leaves it unchanged.
            if (raviv2.xahbu)
            {
                Interlocked.CompareExchange<TlsParameters.raviv>(ref TlsParameters.defaultNamedGroups, raviv2, raviv);
            }
            this.namedGroups = raviv2;
            return raviv2;
        }

        private TlsParameters.tstzy GetSignatureSchemesState()
        {
            return this.GetCryptoState().yylra;
        }

        /// <summary>
        /// Pairs of signature-scheme and named-group states taken together under syncRoot by
        /// GetCryptoState.
        /// </summary>
        internal struct beujg
        {
            public TlsParameters.tstzy yylra;
            public TlsParameters.raviv bczaw;

            /// <summary>
            /// The constructor takes the groups first, although the schemes field is declared
            /// first.
            /// </summary>
            public beujg(TlsParameters.raviv p0, TlsParameters.tstzy p1)
            {
                this.yylra = p1;
                this.bczaw = p0;
            }
        }

        /// <summary>
        /// Suites and their wire codes from oqveq, parallel by index.
        /// </summary>
        internal struct ivzoy
        {
            public galnovex.twqcv<Rebex.Net.Tls13.StandardCipherSuite> evtdg;
            public galnovex.twqcv<ushort> sentw;

            public ivzoy(galnovex.twqcv<Rebex.Net.Tls13.StandardCipherSuite> p0, galnovex.twqcv<ushort> p1)
            {
                this.evtdg = p0;
                this.sentw = p1;
            }
        }

        /// <summary>
        /// Internal PSK modes and their public wrappers, parallel by index.
        /// </summary>
        internal struct lrwgo
        {
            public galnovex.twqcv<PskKeyExchangeMode> uxppk;
            public galnovex.twqcv<TlsPskKeyExchangeMode> sxtab;

            public lrwgo(galnovex.twqcv<PskKeyExchangeMode> p0, galnovex.twqcv<TlsPskKeyExchangeMode> p1)
            {
                this.uxppk = p0;
                this.sxtab = p1;
            }
        }

        /// <summary>
        /// Immutable set of signature schemes together with the tables derived from it, a flag
        /// marking the built-in list, and the generation it was built for.
        /// </summary>
        internal class tstzy
        {
            [galnovex.twiit]
            public galnovex.twqcv<TlsSignatureScheme> mietw;

            [galnovex.twiit]
            public galnovex.twqcv<galnovex.jhjqd> wtvii;

            [galnovex.twiit]
            public Dictionary<galnovex.owfjk, TlsSignatureScheme> rheqf;

            private bool isDefault;

            private int generation;

            public tstzy(galnovex.twqcv<TlsSignatureScheme> p0, bool p1, int p2)
            {
                this.mietw = p0;
                // Keeps only the schemes available in TLS 1.3, in list order, as their jdymg
                // values.
                this.wtvii = (from p in this.mietw
                where p.IsAvailableInTLS13
                select p.jdymg.Value()).ToArray<galnovex.jhjqd>();
                // Maps each scheme's bcucl value back to the scheme; schemes without such a value
                // are left out, and a repeated value makes ToDictionary throw.
                this.rheqf = p0.Where((TlsSignatureScheme p) => p.bcucl.HasValue).ToDictionary((TlsSignatureScheme p) => p.bcucl.Value());
                this.evipa = p1;
                this.zolbc = p2;
            }

            public bool evipa
            {
                get
                {
                    return this.isDefault;
                }
                set
                {
                    this.isDefault = value;
                }
            }

            public int zolbc
            {
                get
                {
                    return this.generation;
                }
                private set
                {
                    this.generation = value;
                }
            }

            /// <summary>
            /// Same list and default flag with a new generation, which rebuilds the derived tables.
            /// </summary>
            public TlsParameters.tstzy bdkwi(int p0)
            {
                return new TlsParameters.tstzy(this.mietw, this.evipa, p0);
            }
        }

        /// <summary>
        /// Immutable set of named groups. It keeps the configured groups and their identifiers,
        /// plus the available subset filtered when the object was built, a default flag and the
        /// generation it was built for.
        /// </summary>
        internal class raviv
        {
            [galnovex.twiit]
            private galnovex.twqcv<SignedTlsNamedGroup> groupIds;

            [galnovex.twiit]
            private galnovex.twqcv<TlsNamedGroup> groups;

            [galnovex.twiit]
            private galnovex.twqcv<SignedTlsNamedGroup> availableGroupIds;

            [galnovex.twiit]
            private galnovex.twqcv<TlsNamedGroup> availableGroups;

            [galnovex.twiit]
            private galnovex.twqcv<NamedGroup> groupKeys;

            private bool isDefault;

            private int generation;

            public raviv(galnovex.twqcv<TlsNamedGroup> p0, galnovex.twqcv<SignedTlsNamedGroup> p1, bool p2, int p3)
            {
                this.groupIds = p1;
                this.groups = p0;
                // Availability is checked only here, so a new instance (through kxjgg) is the way
                // to see changes in availability.
                this.availableGroups = p0.Where((TlsNamedGroup p) => p.IsAvailable).ToArray<TlsNamedGroup>();
                // Identifiers and keys are taken from the available subset only, in configured
                // order, and stay parallel to availableGroups.
                this.availableGroupIds = this.availableGroups.Select((TlsNamedGroup p) => p.ujebj()).ToArray<SignedTlsNamedGroup>();
                this.groupKeys = (from p in this.availableGroupIds
                select p.Value).ToArray<NamedGroup>();
                this.xahbu = p2;
                this.kwlmh = p3;
            }

            public bool xahbu
            {
                get
                {
                    return this.isDefault;
                }
                private set
                {
                    this.isDefault = value;
                }
            }

            public galnovex.twqcv<SignedTlsNamedGroup> whnys
            {
                get
                {
                    return this.availableGroupIds;
                }
            }

            public galnovex.twqcv<SignedTlsNamedGroup> cjhuw
            {
                get
                {
                    return this.groupIds;
                }
                set
                {
                    this.groupIds = value;
                }
            }

            public galnovex.twqcv<TlsNamedGroup> lizic
            {
                get
                {
                    return this.groups;
                }
            }

            public galnovex.twqcv<TlsNamedGroup> mbzbd
            {
                get
                {
                    return this.availableGroups;
                }
            }

            public galnovex.twqcv<NamedGroup> arpyx
            {
                get
                {
                    return this.groupKeys;
                }
            }

            public int kwlmh
            {
                get
                {
                    return this.generation;
                }
                private set
                {
                    this.generation = value;
                }
            }

            /// <summary>
            /// Same groups, identifiers and default flag with a new generation, which filters
            /// availability again.
            /// </summary>
            public TlsParameters.raviv kxjgg(int p0)
            {
                return new TlsParameters.raviv(this.groups, this.groupIds, this.xahbu, p0);
            }
        }
    }
}
