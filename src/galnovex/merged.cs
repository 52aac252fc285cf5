/*
 * Declares shared contracts and constants with no executable logic: enums whose values follow TLS
 * code points (record content types, alert levels, hash algorithms, extension types, signature
 * schemes), string names for elliptic curves, and interfaces for a node tree, a handshake context
 * built around a TLS 1.3 key schedule, byte transforms, readers and channels. Nothing here holds
 * state or requires a call order; that behaviour lives in the implementing types. The enums'
 * underlying types and numbers are the values they stand for, so renumbering a member changes
 * which protocol value it matches.
 */
namespace galnovex
{
    /// <summary>
    /// Read-only view offering only positional access and a size, so consumers cannot add or remove
    /// items through it.
    /// </summary>
    internal interface IIndexedCollection<T0>
    {
        T0 this[int index] { get; }
        int Count { get; }
    }

    /// <summary>
    /// Values 20 to 23 are the TLS record content types, stored in a byte as on the wire; None = 0
    /// is not a TLS record type.
    /// </summary>
    internal enum TlsContentType : byte
    {
        None = 0,
        ChangeCipherSpec = 20,
        Alert = 21,
        Handshake = 22,
        ApplicationData = 23
    }

    /// <summary>
    /// Warning = 1 and Fatal = 2 are the TLS alert level bytes.
    /// </summary>
    internal enum TlsAlertLevel : byte
    {
        None = 0,
        Warning = 1,
        Fatal = 2
    }

    /// <summary>
    /// Values 1 to 6 are the TLS 1.2 hash algorithm bytes. Intrinsic = 8 is the high byte of
    /// signature schemes that carry no separate hash, for example Ed25519 = 0x0807 below.
    /// </summary>
    internal enum TlsHashAlgorithm : byte
    {
        None = 0,
        Md5 = 1,
        Sha1 = 2,
        Sha224 = 3,
        Sha256 = 4,
        Sha384 = 5,
        Sha512 = 6,
        Reserved7 = 7,
        Intrinsic = 8
    }

    /// <summary>
    /// Positive members are TLS extension code points; for example ExtendedMasterSecret 0x17 is 23.
    /// Hex and decimal literals are mixed, and Srp = 12 sits out of numeric order. The negative
    /// members cannot collide with any positive code point.
    /// </summary>
    internal enum TlsExtensionType : int
    {
        Internal4 = -4,
        Internal3 = -3,
        Internal2 = -2,
        Internal1 = -1,
        MaxFragmentLength = 1,
        ClientCertificateUrl = 2,
        TrustedCaKeys = 3,
        TruncatedHmac = 4,
        StatusRequest = 5,
        UserMapping = 6,
        SupportedGroups = 10,
        ApplicationLayerProtocolNegotiation = 0x10,
        StatusRequestV2 = 0x11,
        ClientCertificateType = 0x13,
        ServerCertificateType = 20,
        EncryptThenMac = 22,
        ExtendedMasterSecret = 0x17,
        TokenBinding = 0x18,
        CachedInfo = 0x19,
        TlsLts = 0x1A,
        CompressCertificate = 0x1B,
        RecordSizeLimit = 0x1C,
        PwdClear = 30,
        Srp = 12
    }

    /// <summary>
    /// Asynchronous check whose task result is true or false for a given username and password
    /// pair.
    /// </summary>
    internal delegate System.Threading.Tasks.Task<bool> PasswordValidator(string username, string password);

    internal enum ConnectionStage : int
    {
        Stage0 = 0,
        Stage1 = 1,
        Stage2 = 2,
        Stage3 = 3,
        Stage4 = 4,
        Stage5 = 5,
        Stage6 = 6,
        Stage7 = 7,
        Stage8 = 8,
        Stage9 = 9,
        Stage10 = 10,
        Stage11 = 11,
        Stage12 = 12,
        Stage13 = 13,
        Stage14 = 14,
        Stage15 = 15
    }

    internal enum SessionStatus : int
    {
        Unknown = -1,
        None = 0,
        Option1 = 1,
        Option2 = 2,
        Option3 = 3,
        Option5 = 5,
        Option6 = 6
    }

    /// <summary>
    /// Each 16-bit value splits into a high byte and a low byte. For example, RsaPkcs1Sha256 = 1025
    /// = 0x0401: high byte 4 equals TlsHashAlgorithm.Sha256 and low byte 1 is RSA.
    /// EcdsaSecp384r1Sha384 = 0x0503 pairs Sha384 (5) with 3 for ECDSA.
    /// </summary>
    internal enum TlsSignatureScheme : ushort
    {
        None = 0,
        RsaPkcs1Sha256 = 1025,
        RsaPkcs1Sha384 = 0x501,
        RsaPkcs1Sha512 = 0x601,
        EcdsaSecp256r1Sha256 = 0x403,
        EcdsaSecp384r1Sha384 = 0x503,
        EcdsaSecp521r1Sha512 = 0x603,
        RsaPssRsaeSha256 = 0x804,
        RsaPssRsaeSha384 = 0x805,
        RsaPssRsaeSha512 = 0x806,
        Ed25519 = 0x807,
        Ed448 = 0x808,
        RsaPssPssSha256 = 0x809,
        RsaPssPssSha384 = 0x80A,
        RsaPssPssSha512 = 0x80B,
        RsaPkcs1Sha1 = 0x201,
        EcdsaSha1 = 0x203
    }

    /// <summary>
    /// Creates the three kinds of tree node. Each call receives the name, the parent container and
    /// a shared context object.
    /// </summary>
    internal interface INodeFactory
    {
        rcpya CreateValue(string name, IContainerNode parent, tmfbn context);

        zylbr CreateLeaf(string name, IContainerNode parent, tmfbn context);

        IContainerNode CreateContainer(string name, IContainerNode parent, tmfbn context);
    }

    /// <summary>
    /// Handshake state exposes one HandleMessage overload per message type, with each overload
    /// taking a distinct parameter type. GetSecret and GetNextSecret take a TLS 1.3 key schedule
    /// stage. Disposal is part of the contract.
    /// </summary>
    internal interface IHandshakeContext : System.IDisposable
    {
        ectur State { get; }

        zfcqq Options { get; }

        long Id { get; }

        System.Collections.Generic.IEnumerable<IHandshakeContext> Children { get; }

        rhmoy<IHandshakeContext> PendingChild { get; }

        System.Collections.Generic.IEnumerable<ekxze> Items { get; }

        rhmoy<vnjnr> CurrentSecret { get; }

        enxxq<lygyn> HandleMessage1(rjwhg message);

        enxxq<lygyn> HandleMessage2(mzzbc message);

        enxxq<lygyn> HandleMessage3(xnlnt message);

        enxxq<lygyn> HandleMessage4(jlsbz message);

        enxxq<lygyn> HandleMessage5(wckqj message);

        enxxq<lygyn> HandleMessage6(npdwn message);

        enxxq<lygyn> HandleMessage7(nimti message);

        enxxq<lygyn> HandleMessage8(abpwo message);

        enxxq<lygyn> HandleMessage9(fdfkn message);

        enxxq<lygyn> HandleMessage10(jklav message);

        enxxq<lygyn> HandleMessage11(doegy message);

        enxxq<lygyn> HandleMessage12(ycjqe message);

        enxxq<lygyn> HandleMessage13(dnbik message);

        enxxq<lygyn> HandleMessage14(fcthy message);

        enxxq<lygyn> HandleMessage15(yclbn message);

        enxxq<lygyn> HandleMessage16(xjkzh message);

        enxxq<lygyn> HandleMessage17(ecrkt message);

        rhmoy<vnjnr> GetSecret(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType type);

        rhmoy<vnjnr> GetNextSecret(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType type);

        void Reset();
    }

    /// <summary>
    /// A container node is itself a node and enumerates its child nodes. GetContainers and
    /// GetLeaves return views filtered by node kind.
    /// </summary>
    internal interface IContainerNode : zpfbe, System.Collections.Generic.IEnumerable<zpfbe>, System.Collections.IEnumerable
    {
        System.Collections.Generic.IEnumerable<IContainerNode> GetContainers();

        System.Collections.Generic.IEnumerable<zylbr> GetLeaves();

        zpfbe Add(zpfbe node);

        fohbx GetKind();
    }

    internal enum ProcessingMode : int
    {
        Default = 0,
        First = 1,
        Second = 2
    }

    /// <summary>
    /// Only this enum carries the Flags attribute, so its values are meant to be combined bitwise.
    /// </summary>
    [System.Flags]
    internal enum ProcessingOptions : int
    {
        None = 0,
        Enabled = 1
    }

    internal enum SelectionMode : int
    {
        Default = 0,
        First = 1,
        Second = 2
    }

    internal interface IByteTransform
    {
        byte[] Transform(byte[] data);
    }

    internal enum FeatureFlags : int
    {
        Flag0 = 1,
        Flag1 = 2,
        Flag2 = 4,
        Flag3 = 8,
        Flag4 = 0x10,
        Flag5 = 0x20,
        Flag6 = 0x40,
        Flag7 = 0x80,
        Flag8 = 0x100,
        Flag9 = 0x200,
        Flag10 = 0x400,
        Flag11 = 0x800,
        Flag12 = 0x1000,
        Flag13 = 0x2000,
        Flag14 = 0x4000,
        Flag15 = 0x8000,
        Flag16 = 0x10000,
        Flag17 = 0x20000,
        CombinationA = 15728816,
        CombinationB = 251658296,
        All = int.MaxValue
    }

    internal interface IAsyncCloseable
    {
        System.Threading.Tasks.Task DisposeAsync();
    }

    /// <summary>
    /// NistP256 and Secp256R1 are two standard names for the same curve, as are NistP384/Secp384R1
    /// and NistP521/Secp521R1. X25519 and Ed25519 name the key exchange and the signature scheme
    /// built on Curve25519.
    /// </summary>
    internal static class CurveNames
    {
        public const string None = "none";

        public const string NistP256 = "nistp256";

        public const string NistP384 = "nistp384";

        public const string NistP521 = "nistp521";

        public const string BrainpoolP256R1 = "brainpoolp256r1";

        public const string BrainpoolP384R1 = "brainpoolp384r1";

        public const string BrainpoolP512R1 = "brainpoolp512r1";

        public const string Secp256K1 = "secp256k1";

        public const string Secp256R1 = "secp256r1";

        public const string Secp384R1 = "secp384r1";

        public const string Secp521R1 = "secp521r1";

        public const string Curve25519 = "curve25519";

        public const string X25519 = "x25519";

        public const string Ed25519 = "ed25519";
    }

    internal interface IByteReader : hlafn, System.IDisposable
    {
        /// <summary>
        /// The signature has no offset parameter, so the caller cannot choose a start index in the
        /// buffer through it; count bounds the request.
        /// </summary>
        int Read(byte[] buffer, int count);
    }

    internal interface IChannel : vyven, qjoce, System.IDisposable
    {
        /// <summary>
        /// Besides Attach, the members come only from the inherited interfaces and IDisposable.
        /// </summary>
        void Attach(etncd target);
    }

    internal enum ResultCode : int
    {
        Code1 = 1,
        Code2 = 2,
        Code3 = 3,
        Code4 = 4,
        Code5 = 5,
        Code6 = 6,
        Code7 = 7,
        Code8 = 8,
        Code9 = 9,
        Code10 = 10,
        Code11 = 11,
        Code12 = 12,
        Code13 = 13,
        Code14 = 14,
        Code15 = 15,
        Code16 = 16,
        Code17 = 17,
        Code18 = 18,
        Code19 = 19,
        Code20 = 20
    }

    /// <summary>
    /// Single read-only property; the interface defines no setter.
    /// </summary>
    internal interface IValueProvider
    {
        gimkz Value { get; }
    }
}
