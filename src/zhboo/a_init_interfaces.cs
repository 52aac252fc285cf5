/*
 * Declares the shared vocabulary of the namespace: enums whose numbers mirror TLS wire code points
 * (versions, handshake types, extensions, signature schemes, groups, alerts) beside local state
 * and option enums, plus contracts for sockets, ciphers, certificates, handshake states and file
 * systems. Nothing here executes; the interfaces fix the shapes implementers must fill. Several
 * contracts are layered, for example IRecordProtection extends IAeadCipherState, which extends
 * ICipherState, so one object carries key, IV, algorithm and AEAD processing. Handshake handling
 * is a graph: IHandshakeState objects point to next and previous states, ITransitionRule approves
 * moves, and each Handle call yields records that IHandshakeMessage also lists.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
namespace zhboo
{
    /// <summary>
    /// Numbering starts at 1, so default(EndpointRole), which is 0, names neither Client nor
    /// Server, and an unset field can be told apart from a chosen role.
    /// </summary>
    internal enum EndpointRole : int
    {
        Client = 1,
        Server,
    }
    /// <summary>
    /// Create and Release form a pair. A reader obtained from Create has Release as its matching
    /// call on the same factory, while the factory has its own Dispose lifetime.
    /// </summary>
    internal interface IPacketReaderFactory : IDisposable
    {
        void Release(IPacketReader reader);
        IPacketReader Create(miygm<byte> data);
    }
    /// <summary>
    /// The implicit values run 0 to 3 in declaration order, so None &lt; Low &lt; Medium &lt; High
    /// holds with ordinary numeric comparison.
    /// </summary>
    internal enum SecurityLevel : int
    {
        None,
        Low,
        Medium,
        High,
    }
    /// <summary>
    /// The numbering has gaps: Text through Ping are 1 to 4, Data restarts at 6 and runs to Notice
    /// at 11, and Request restarts at 14, giving Response 15 and Status 16. No member is 0, 5, 12
    /// or 13.
    /// </summary>
    internal enum MessageCategory : int
    {
        Text = 1,
        Binary,
        Control,
        Ping,
        Data = 6,
        Header,
        Trailer,
        Error,
        Warning,
        Notice,
        Request = 14,
        Response,
        Status,
    }
    /// <summary>
    /// No Flags attribute is set and no member has the value 1 or 3, so Send (2) and Both (4) are
    /// distinct values, not combinable bits.
    /// </summary>
    internal enum ShutdownMode : int
    {
        None,
        Send = 2,
        Both = 4,
    }
    /// <summary>
    /// Adds two overloads over awcpm to the ArraySegment-based receive of IAsyncReceiver, one of
    /// them bounded by a TimeSpan. Both return the received count as Task&lt;int&gt;.
    /// </summary>
    internal interface ITimedAsyncReceiver : IAsyncReceiver, recvt, IDisposable, cpvhu
    {
        Task<int> ReceiveAsync(awcpm buffer);
        Task<int> ReceiveAsync(awcpm buffer, TimeSpan timeout);
    }
    /// <summary>
    /// Converts chains to and from miygm&lt;hnaqb&gt; through EncodeChain and DecodeChain. It signs
    /// and verifies data under a SignatureScheme with a wgpqa context. IsSupported and CanSign
    /// answer, before Sign runs, whether a scheme is usable at all and whether a particular chain
    /// can use it.
    /// </summary>
    internal interface ICertificateHandler : IDisposable
    {
        miygm<hnaqb> EncodeChain(Rebex.Security.Certificates.CertificateChain chain, vorzd options);
        miygm<hnaqb> EncodeChain(Rebex.Security.Certificates.CertificateChain chain);
        envvn Sign(Rebex.Security.Certificates.Certificate certificate, IEnumerable<SignatureScheme> schemes, miygm<byte> data, wgpqa context);
        adbbb<Rebex.Security.Certificates.CertificateChain> DecodeChain(miygm<hnaqb> entries);
        bool Verify(Rebex.Security.Certificates.Certificate certificate, miygm<byte> data, SignatureScheme scheme, miygm<byte> signature, wgpqa context);
        adbbb<Rebex.Security.Certificates.CertificateChain> SelectChain(miygm<Rebex.Security.Certificates.DistinguishedName> issuers);
        /// <summary>
        /// This overload narrows from candidate chains using two scheme lists, one for handshake
        /// signatures and one for certificate signatures, while the overload above selects by
        /// issuer names.
        /// </summary>
        adbbb<Rebex.Security.Certificates.CertificateChain> SelectChain(miygm<Rebex.Security.Certificates.CertificateChain> chains, miygm<SignatureScheme> schemes, miygm<SignatureScheme> certificateSchemes);
        Rebex.Net.TlsCertificateAcceptance Validate(Rebex.Security.Certificates.CertificateChain chain, hnymr context);
        bool IsSupported(SignatureScheme scheme);
        bool CanSign(Rebex.Security.Certificates.CertificateChain chain, SignatureScheme scheme);
    }
    /// <summary>
    /// Numbering is contiguous from Open = 1 to Unmount = 27, so 0 is not a named operation.
    /// </summary>
    internal enum OperationKind : int
    {
        Open = 1,
        Close,
        Read,
        Write,
        Seek,
        Flush,
        Delete,
        Rename,
        Move,
        Copy,
        CreateDirectory,
        DeleteDirectory,
        List,
        GetInfo,
        SetInfo,
        GetLength,
        SetLength,
        GetTime,
        SetTime,
        GetAttributes,
        SetAttributes,
        Exists,
        Lock,
        Unlock,
        Resolve,
        Mount,
        Unmount,
    }
    internal enum TransferState : int
    {
        Idle,
        Sending,
        Receiving,
    }
    /// <summary>
    /// Kind and Length are read-only here; how Length counts is left to the implementer.
    /// </summary>
    internal interface ITypedEntry : hpylv
    {
        tmynh Kind
        {
            get;
        }
        int Length
        {
            get;
        }
    }
    /// <summary>
    /// The members are listed out of numeric order, and the values are TLS extension code points.
    /// RenegotiationInfo is 65281 (0xFF01), which needs more than a byte. The names shared with
    /// HelloExtensionType (ServerName 0, SupportedGroups 10, SignatureAlgorithms 13, ALPN 16) carry
    /// the same numbers, so a cast between the two keeps the meaning.
    /// </summary>
    internal enum ExtensionType : int
    {
        SupportedGroups = 10,
        EcPointFormats = 11,
        SignatureAlgorithms = 13,
        RenegotiationInfo = 65281,
        ApplicationLayerProtocolNegotiation = 16,
        ExtendedMasterSecret = 23,
        ServerName = 0,
    }
    /// <summary>
    /// No member has the value 0, so default(VerificationOutcome) is neither success nor failure.
    /// Error is kept negative, apart from the two positive verdicts.
    /// </summary>
    internal enum VerificationOutcome : int
    {
        Error = -1,
        Success = 1,
        Failure = 2,
    }
    /// <summary>
    /// Byte-backed. LittleEndian is 0, so it is the value of an unset field.
    /// </summary>
    internal enum ByteOrder : byte
    {
        LittleEndian,
        BigEndian,
    }
    /// <summary>
    /// Handle returns nothing, so a handler acts on the jmsin message only through side effects.
    /// </summary>
    internal interface IMessageHandler
    {
        void Handle(jmsin message);
    }
    /// <summary>
    /// The values are TLS SignatureScheme code points, and the ushort backing matches the two-byte
    /// field. Older schemes split into a hash byte and a signature byte: 1025 = 0x0401 (hash 4
    /// SHA-256, signature 1 RSA) and 1027 = 0x0403 (ECDSA with SHA-256). 513 = 0x0201 is RSA with
    /// SHA-1. The 2052 to 2059 range (0x0804 to 0x080B) holds RSA-PSS and EdDSA, which do not
    /// follow that split.
    /// </summary>
    internal enum SignatureScheme : ushort
    {
        None = 0,
        RsaPkcs1Sha256 = 1025,
        RsaPkcs1Sha384 = 1281,
        RsaPkcs1Sha512 = 1537,
        EcdsaSecp256r1Sha256 = 1027,
        EcdsaSecp384r1Sha384 = 1283,
        EcdsaSecp521r1Sha512 = 1539,
        RsaPssRsaeSha256 = 2052,
        RsaPssRsaeSha384 = 2053,
        RsaPssRsaeSha512 = 2054,
        Ed25519 = 2055,
        Ed448 = 2056,
        RsaPssPssSha256 = 2057,
        RsaPssPssSha384 = 2058,
        RsaPssPssSha512 = 2059,
        RsaPkcs1Sha1 = 513,
        EcdsaSha1 = 515,
    }
    /// <summary>
    /// The first eight usages sit in the low byte from 128 down to 1. DecipherOnly is 32768
    /// (0x8000), outside that byte, so any code that keeps only the low byte of a value drops it.
    /// </summary>
    [Flags]
    internal enum KeyUsage : int
    {
        DigitalSignature = 128,
        NonRepudiation = 64,
        KeyEncipherment = 32,
        DataEncipherment = 16,
        KeyAgreement = 8,
        KeyCertSign = 4,
        CrlSign = 2,
        EncipherOnly = 1,
        DecipherOnly = 32768,
    }
    /// <summary>
    /// Exposes the algorithm, key and IV as read-only miygm&lt;byte&gt; views. CreateContext
    /// returns a separate xghck object for each use.
    /// </summary>
    internal interface ICipherState : IDisposable
    {
        dwjww Algorithm
        {
            get;
        }
        xghck CreateContext();
        miygm<byte> Key
        {
            get;
        }
        miygm<byte> Iv
        {
            get;
        }
    }
    /// <summary>
    /// Position has a setter besides its getter, so callers can move within the Length bytes
    /// directly, as well as through Skip.
    /// </summary>
    internal interface IPacketReader : IDisposable
    {
        int Length
        {
            get;
        }
        int Position
        {
            get;
            set;
        }
        void Skip(int count);
        byte ReadByte();
        /// <summary>
        /// This is the only read that fills a caller-supplied array. ReadBytes, ReadRemaining and
        /// the vector reads return their own results, either as byte[] or as miygm&lt;byte&gt;.
        /// </summary>
        void Read(byte[] buffer, int offset, int count);
        byte[] ReadBytes(int count);
        miygm<byte> ReadSegment(int count);
        byte[] ReadRemaining();
        bool ReadBoolean();
        long ReadInt64();
        ulong ReadUInt64();
        int ReadInt32();
        uint ReadUInt32();
        short ReadInt16();
        ushort ReadUInt16();
        byte[] ReadByteVector();
        string ReadString();
        string ReadAsciiString();
        string[] ReadStringList();
        byte[] ReadLongByteVector();
        string ReadLongString();
        miygm<byte> ReadVector8();
        miygm<byte> ReadVector16();
        /// <summary>
        /// The single read that takes a miygm&lt;byte&gt; as input also returns one.
        /// </summary>
        miygm<byte> ReadInto(miygm<byte> buffer);
    }
    /// <summary>
    /// The values are TLS wire versions: 769 = 0x0301 for TLS 1.0 up to 772 = 0x0304 for TLS 1.3,
    /// with a high byte of 3 and a low byte of the minor number plus one. The ushort backing
    /// matches the two-byte field. None = 0 stands for no version.
    /// </summary>
    internal enum ProtocolVersion : ushort
    {
        None,
        Tls10 = 769,
        Tls11 = 770,
        Tls12 = 771,
        Tls13 = 772,
    }
    internal interface ISignatureProvider : IDisposable
    {
        /// <summary>
        /// Verify and Sign take the same key, parameters and hash algorithm id; Verify also takes
        /// the signature, so a check is valid only with the same triple that signed.
        /// </summary>
        bool Verify(yikip key, ijfvc parameters, miygm<byte> signature, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm);
        miygm<byte> Sign(yikip key, ijfvc parameters, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm);
    }
    /// <summary>
    /// One NextUInt32 overload has no bound; the other takes maxValue.
    /// </summary>
    internal interface IRandomSource : IDisposable
    {
        miygm<byte> GetBytes(int count);
        uint NextUInt32();
        uint NextUInt32(uint maxValue);
    }
    /// <summary>
    /// Every query is keyed by a TLS 1.3 StandardCipherSuite and returns one part of the suite: the
    /// AEAD, the hash, the key derivation or the algorithm. IsSupported and GetSupportedSuites
    /// report which suites those getters can serve.
    /// </summary>
    internal interface ICipherSuiteProvider : IDisposable
    {
        wbfxq GetAead(Rebex.Net.Tls13.StandardCipherSuite suite);
        bool IsSupported(Rebex.Net.Tls13.StandardCipherSuite suite);
        bflnq GetHash(Rebex.Net.Tls13.StandardCipherSuite suite);
        gwhme GetKeyDerivation(Rebex.Net.Tls13.StandardCipherSuite suite);
        dwjww GetAlgorithm(Rebex.Net.Tls13.StandardCipherSuite suite);
        miygm<Rebex.Net.Tls13.StandardCipherSuite> GetSupportedSuites();
    }
    /// <summary>
    /// GetAcceptableIssuers returns DistinguishedName lists, the element type taken by the first
    /// SelectChain overload of ICertificateHandler.
    /// </summary>
    internal interface IServerCertificateHandler : ICertificateHandler, IDisposable
    {
        miygm<Rebex.Security.Certificates.DistinguishedName> GetAcceptableIssuers(hnymr context);
    }
    internal enum Direction : int
    {
        Inbound,
        Outbound,
    }
    /// <summary>
    /// Finish writes into output from offset and returns an int. Together with IHashUpdater, which
    /// adds Update over the same xdhdd base, it splits hashing into a feed step and a finish step.
    /// </summary>
    internal interface IHashFinalizer : xdhdd, IDisposable
    {
        int Finish(byte[] output, int offset);
    }
    internal enum RenegotiationMode : int
    {
        Disabled,
        Allowed,
        Required,
    }
    /// <summary>
    /// Each member is a single distinct bit, so values combine with | and are tested with &amp;.
    /// The bits 32768 and 16777216 are not assigned.
    /// </summary>
    [Flags]
    internal enum FeatureFlags : int
    {
        Compression = 1,
        Renegotiation = 2,
        SessionResumption = 4,
        SessionTickets = 8,
        ExtendedMasterSecret = 16,
        EncryptThenMac = 32,
        ServerNameIndication = 64,
        Alpn = 128,
        StatusRequest = 256,
        Heartbeat = 512,
        Padding = 1024,
        EarlyData = 2048,
        PostHandshakeAuth = 4096,
        KeyUpdate = 8192,
        Cookie = 16384,
        PskOnly = 65536,
        PskWithDhe = 131072,
        SecureRenegotiation = 262144,
        LegacyRenegotiation = 524288,
        EmptyFragments = 1048576,
        SplitRecords = 2097152,
        Tls13Compatibility = 4194304,
        StrictVersion = 8388608,
        DisableWeakCiphers = 33554432,
    }
    /// <summary>
    /// These are TLS 1.2 handshake message codes. HandshakeType holds the same numbers for the
    /// shared names and adds TLS 1.3 messages and local events.
    /// </summary>
    internal enum HandshakeMessageType : byte
    {
        HelloRequest = 0,
        ClientHello = 1,
        ServerHello = 2,
        Certificate = 11,
        ServerKeyExchange = 12,
        CertificateRequest = 13,
        ServerHelloDone = 14,
        CertificateVerify = 15,
        ClientKeyExchange = 16,
        Finished = 20,
    }
    internal enum CertificateRequestMode : int
    {
        None,
        Optional,
        Required,
    }
    internal interface IFileSystemHost
    {
        IVirtualFileSystem FileSystem
        {
            get;
        }
    }
    /// <summary>
    /// TLS alert codes, byte-backed to match the one-byte field. The implicit values are
    /// DecryptionFailed 21, RecordOverflow 22, NoCertificate 41 through DecryptError 51, and
    /// InsufficientSecurity 71.
    /// </summary>
    internal enum AlertDescription : byte
    {
        CloseNotify = 0,
        UnexpectedMessage = 10,
        BadRecordMac = 20,
        DecryptionFailed,
        RecordOverflow,
        DecompressionFailure = 30,
        HandshakeFailure = 40,
        NoCertificate,
        BadCertificate,
        UnsupportedCertificate,
        CertificateRevoked,
        CertificateExpired,
        CertificateUnknown,
        IllegalParameter,
        UnknownCa,
        AccessDenied,
        DecodeError,
        DecryptError,
        ExportRestriction = 60,
        ProtocolVersion = 70,
        InsufficientSecurity,
        InternalError = 80,
        UserCanceled = 90,
        NoRenegotiation = 100,
    }
    internal interface IConnectionFactory : cpvhu
    {
        /// <summary>
        /// Target host, port, security settings and options are passed together; the returned gxfse
        /// is the only result.
        /// </summary>
        gxfse Create(ymbhx target, int port, csxzu security, rzdfb options);
    }
    internal enum KeyExchangeState : int
    {
        NotStarted,
        InProgress,
        Completed,
    }
    /// <summary>
    /// Initialize takes every value the getters expose, plus a timeout and a handler set. The
    /// timeout comes back through GetTimeout rather than a property, and GetRetryCount has no
    /// matching Initialize parameter. Reset has no arguments.
    /// </summary>
    internal interface IConnectionSettings
    {
        int Port
        {
            get;
        }
        string HostName
        {
            get;
        }
        csxzu Security
        {
            get;
        }
        ypaod Proxy
        {
            get;
        }
        bool IsSecure
        {
            get;
        }
        void Reset();
        void Initialize(int port, string hostName, ypaod proxy, bool isSecure, csxzu security, int timeout, snbax<pybny> handlers);
        int GetTimeout();
        int GetRetryCount();
    }
    /// <summary>
    /// The ulong sequence number is what IAeadCipherState.SetSequenceSource consumes.
    /// </summary>
    internal interface ISequenceSource
    {
        ulong SequenceNumber
        {
            get;
        }
    }
    internal interface IHandshakeMessage : hpylv
    {
        pezyt Header
        {
            get;
        }
        wscla Body
        {
            get;
        }
        ogqfe Options
        {
            get;
        }
        bool IsFinal
        {
            get;
        }
        miygm<byte> RawData
        {
            get;
        }
        /// <summary>
        /// Records is a mutable List&lt;igeeu&gt;, holding the same element type that each
        /// IHandshakeState.Handle returns inside shsag&lt;igeeu&gt;.
        /// </summary>
        List<igeeu> Records
        {
            get;
        }
    }
    internal interface IPropertyOwner
    {
        IReadOnlyPropertyBag Properties
        {
            get;
        }
    }
    internal enum CloseState : int
    {
        Open,
        Closing,
        Closed,
    }
    /// <summary>
    /// Mirrors a socket: synchronous Send and Receive overloads, Begin and End pairs in the
    /// IAsyncResult pattern for connect, send, receive and negotiate, and TLS details such as
    /// session, cipher and certificates. Each Begin call is finished by its End counterpart with
    /// the IAsyncResult it returned.
    /// </summary>
    internal interface ISecureSocket : uicuo, IDisposable, cpvhu
    {
        System.Net.Sockets.Socket Socket
        {
            get;
        }
        /// <summary>
        /// A general Timeout sits beside separate SendTimeout and ReceiveTimeout properties, all
        /// settable.
        /// </summary>
        int Timeout
        {
            get;
            set;
        }
        int SendTimeout
        {
            get;
            set;
        }
        int ReceiveTimeout
        {
            get;
            set;
        }
        EndPoint RemoteEndPoint
        {
            get;
        }
        EndPoint LocalEndPoint
        {
            get;
        }
        Rebex.Net.SocketInformation Information
        {
            get;
        }
        bool Connected
        {
            get;
        }
        int Available
        {
            get;
        }
        /// <summary>
        /// ServerName is read-only, while HostName at the end of the interface is settable.
        /// </summary>
        string ServerName
        {
            get;
        }
        Rebex.Net.TlsSession Session
        {
            get;
        }
        Rebex.Net.TlsCipher Cipher
        {
            get;
        }
        byte[] GetChannelBinding();
        string NegotiatedProtocol
        {
            get;
        }
        /// <summary>
        /// The negotiated version comes back wrapped in shsag rather than as a plain TlsVersion.
        /// </summary>
        shsag<Rebex.Net.TlsVersion> GetProtocolVersion();
        Rebex.Security.Certificates.CertificateChain LocalCertificate
        {
            get;
        }
        Rebex.Security.Certificates.CertificateChain RemoteCertificate
        {
            get;
        }
        bool CertificateRequired
        {
            get;
        }
        Rebex.Net.TlsConnectionEnd ConnectionEnd
        {
            get;
        }
        Rebex.Net.TlsCompressionMethod CompressionMethod
        {
            get;
        }
        Rebex.Net.TlsParameters Parameters
        {
            get;
            set;
        }
        Rebex.ILogWriter LogWriter
        {
            get;
            set;
        }
        Rebex.Net.SocketState GetConnectionState();
        bool Poll(int microSeconds, Rebex.Net.SocketSelectMode mode);
        int Send(byte[] buffer);
        int Send(byte[] buffer, SocketFlags socketFlags);
        int Send(byte[] buffer, int size, SocketFlags socketFlags);
        int Send(byte[] buffer, int offset, int size);
        int Send(ArraySegment<byte> buffer);
        int Receive(byte[] buffer);
        int Receive(byte[] buffer, SocketFlags socketFlags);
        int Receive(byte[] buffer, int size, SocketFlags socketFlags);
        int Receive(byte[] buffer, int offset, int size);
        int Receive(ArraySegment<byte> buffer);
        /// <summary>
        /// Negotiate, Renegotiate and Unprotect take no arguments and return nothing; only
        /// BeginNegotiate and EndNegotiate offer an asynchronous form.
        /// </summary>
        void Negotiate();
        void Renegotiate();
        void Unprotect();
        void Connect(EndPoint remoteEP);
        void Connect(string serverName, int serverPort);
        IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state);
        IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state);
        void EndConnect(IAsyncResult asyncResult);
        int Send(byte[] buffer, int offset, int size, SocketFlags socketFlags);
        IAsyncResult BeginSend(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, object state);
        int EndSend(IAsyncResult asyncResult);
        int Receive(byte[] buffer, int offset, int size, SocketFlags socketFlags);
        IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, object state);
        int EndReceive(IAsyncResult asyncResult);
        IAsyncResult BeginNegotiate(AsyncCallback callback, object state);
        void EndNegotiate(IAsyncResult asyncResult);
        void Shutdown(SocketShutdown how);
        void Close();
        string HostName
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Adds Configure(ggids) to the AEAD cipher state, so one object covers key material, AEAD
    /// processing and configuration.
    /// </summary>
    internal interface IRecordProtection : IAeadCipherState, ICipherState, IDisposable
    {
        void Configure(ggids settings);
    }
    /// <summary>
    /// The asynchronous twin of SegmentHandler: both take an ArraySegment and yield an int, here
    /// wrapped in a Task.
    /// </summary>
    internal delegate Task<int> AsyncSegmentHandler<T0>(ArraySegment<T0> segment);
    internal interface ISocketSource
    {
        /// <summary>
        /// Both sockets are wrapped in adbbb, so a source can expose either one, or both.
        /// </summary>
        adbbb<Rebex.Net.ISocket> WrappedSocket
        {
            get;
        }
        adbbb<System.Net.Sockets.Socket> NativeSocket
        {
            get;
        }
    }
    internal enum PollState : int
    {
        None,
        Readable,
        Writable,
    }
    /// <summary>
    /// Add and AddAsync cover synchronous and awaited insertion. TakeAsync is the only removal and
    /// accepts a CancellationToken to abandon the wait. ToArray returns the queue contents as an
    /// array.
    /// </summary>
    internal interface IAsyncQueue<T0> : IDisposable
    {
        void Add(T0 item);
        Task AddAsync(T0 item);
        Task<T0> TakeAsync(CancellationToken cancellationToken);
        T0[] ToArray();
    }
    internal enum ReadState : int
    {
        Idle,
        Header,
        Body,
        Complete,
    }
    internal enum WriteState : int
    {
        Idle,
        Pending,
        Writing,
        Complete,
    }
    /// <summary>
    /// TLS named group code points in a ushort: Secp384r1 is 24 and Secp521r1 25 by implicit
    /// increment, and Ffdhe3072 to Ffdhe8192 are 257 to 260.
    /// </summary>
    internal enum NamedGroup : ushort
    {
        None = 0,
        Secp256r1 = 23,
        Secp384r1,
        Secp521r1,
        X25519 = 29,
        X448 = 30,
        Ffdhe2048 = 256,
        Ffdhe3072,
        Ffdhe4096,
        Ffdhe6144,
        Ffdhe8192,
    }
    /// <summary>
    /// Default is 111 = 1 + 2 + 4 + 8 + 32 + 64, which is every category except Keys (16).
    /// </summary>
    [Flags]
    internal enum TraceCategories : int
    {
        Connection = 1,
        Handshake = 2,
        Records = 4,
        Certificates = 8,
        Keys = 16,
        Data = 32,
        Alerts = 64,
        Default = 111,
    }
    /// <summary>
    /// The byte values 0 and 1 match the TLS 1.3 KeyUpdate request field.
    /// </summary>
    internal enum KeyUpdateRequest : byte
    {
        NotRequested,
        Requested,
    }
    internal interface IPendingOperation
    {
        Task<int> RunAsync();
        string Description
        {
            get;
        }
    }
    /// <summary>
    /// ReadMessageAsync yields an xakxg, the same type as IHandshakeState.Kind. NegotiateAsync
    /// returns the agreed version wrapped in shsag, and Completion is a Task separate from the
    /// individual calls.
    /// </summary>
    internal interface IHandshakeProtocol : cpvhu, IDisposable
    {
        Task Completion
        {
            get;
        }
        Task<xakxg> ReadMessageAsync();
        Task<shsag<Rebex.Net.TlsVersion>> NegotiateAsync(liajj options);
        Task SendAsync(shsag<IHandshakeMessage> messages, IConnectionSettings settings);
        Task CloseAsync();
    }
    /// <summary>
    /// Byte values 0 to 2 in declaration order, with X509 as the default.
    /// </summary>
    internal enum CertificateType : byte
    {
        X509,
        OpenPgp,
        RawPublicKey,
    }
    internal interface IKeyExchangeProvider : IDisposable
    {
        /// <summary>
        /// Both methods are keyed by NamedGroup. ValidatePublicKey checks a peer key against a
        /// group without creating a key exchange.
        /// </summary>
        jpprh CreateKeyExchange(NamedGroup group);
        bool ValidatePublicKey(NamedGroup group, miygm<byte> publicKey);
    }
    /// <summary>
    /// Target is a property, while ResolveTarget is a separate method returning the same type. The
    /// source and target info come through distinct getters.
    /// </summary>
    internal interface IReferenceNode : czzjq, IEnumerable<czzjq>, System.Collections.IEnumerable
    {
        czzjq Target
        {
            get;
        }
        czzjq ResolveTarget();
        uirfj GetSourceInfo();
        uirfj GetTargetInfo();
    }
    internal interface IAeadCipherState : ICipherState, IDisposable
    {
        void SetSequenceSource(ISequenceSource source);
        /// <summary>
        /// Nonce, additional data, input, output and tag are separate miygm&lt;byte&gt; arguments,
        /// and the int result is returned alongside whatever is written into output and tag.
        /// </summary>
        int Process(miygm<byte> nonce, miygm<byte> additionalData, miygm<byte> input, miygm<byte> output, miygm<byte> tag);
    }
    internal interface ISignerFactory : IDisposable
    {
        favov CreateSigner(yikip key, miygm<byte> context, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm);
    }
    internal interface IHashSigner
    {
        /// <summary>
        /// Both methods take a precomputed hash with its algorithm id, so hashing is done before
        /// SignHash or VerifyHash is called.
        /// </summary>
        byte[] SignHash(byte[] hash, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm);
        bool VerifyHash(byte[] hash, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm, byte[] signature);
    }
    internal interface ITransitionRule
    {
        /// <summary>
        /// Three overloads judge a move between states: by xakxg kinds with a message type, by
        /// state objects with a message type, or by state objects with an msikm trigger.
        /// </summary>
        bool IsAllowed(xakxg source, xakxg target, HandshakeType messageType);
        bool IsAllowed(IHandshakeState source, IHandshakeState target, HandshakeType messageType);
        bool IsAllowed(IHandshakeState source, IHandshakeState target, msikm trigger);
    }
    /// <summary>
    /// The values are the Win32 system error codes of the same names. PathNotFound is 3 and
    /// InvalidHandle is 6 by implicit increment.
    /// </summary>
    internal enum WindowsError : int
    {
        FileNotFound = 2,
        PathNotFound,
        AccessDenied = 5,
        InvalidHandle,
        NoMoreFiles = 18,
        Seek = 25,
        WriteFault = 29,
        ReadFault = 30,
        SharingViolation = 32,
        HandleDiskFull = 39,
        FileExists = 80,
        InvalidParameter = 87,
        OpenFailed = 110,
        DiskFull = 112,
        InvalidName = 123,
        DirectoryNotEmpty = 145,
        AlreadyExists = 183,
        FileNameExceedsRange = 206,
        Directory = 267,
    }
    internal interface IVirtualFileSystem
    {
        /// <summary>
        /// Paths are plain strings throughout. GetEntry alone takes the directory path and entry
        /// name as separate arguments.
        /// </summary>
        IFileSystemEntry GetEntry(string path, string name);
        gpfej Open(string path, zffml mode, igglq access);
        void Delete(string path);
        void CreateDirectory(string path);
        void DeleteDirectory(string path);
        fkcgl GetInfo(string path);
        void SetInfo(string path, fkcgl info);
        void Move(string sourcePath, string targetPath);
        void Copy(string sourcePath, string targetPath);
        ezdcd GetVolumeInfo();
    }
    /// <summary>
    /// No Flags attribute is set. Create (6) and Truncate (7) contain the bits of Write (2) and
    /// Append (4), so a bit test for Append is also true for Create and Truncate.
    /// </summary>
    internal enum OpenMode : int
    {
        None,
        Read,
        Write,
        Append = 4,
        Create = 6,
        Truncate = 7,
    }
    internal interface IAsyncReceiver : recvt, IDisposable, cpvhu
    {
        Task<int> ReceiveAsync(ArraySegment<byte> data);
    }
    [Flags]
    internal enum ReceiveOptions : int
    {
        None = 0,
        Peek = 1,
    }
    internal interface IHashUpdater : xdhdd, IDisposable
    {
        void Update(byte[] buffer, int offset, int count);
    }
    internal enum NegotiationState : int
    {
        NotStarted = 0,
        InProgress,
        Completed,
    }
    internal interface IServiceLocator
    {
        /// <summary>
        /// The class constraint keeps value types from being requested as services.
        /// </summary>
        TInterface GetService<TInterface>() where TInterface : class;
    }
    /// <summary>
    /// The synchronous form of AsyncSegmentHandler.
    /// </summary>
    internal delegate int SegmentHandler<T0>(ArraySegment<T0> segment);
    internal enum PointFormat : byte
    {
        Uncompressed,
        Compressed,
    }
    /// <summary>
    /// Both is 3, the bitwise union of Stream (1) and Datagram (2), although the enum has no Flags
    /// attribute.
    /// </summary>
    internal enum TransportMode : byte
    {
        Stream = 1,
        Datagram,
        Both,
    }
    internal interface ISimpleChannel
    {
        int Timeout
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike ISecureSocket.Poll, this Poll takes only a time in microseconds and no select
        /// mode.
        /// </summary>
        bool Poll(int microSeconds);
        int Receive(byte[] buffer, int offset, int count);
        int Send(byte[] buffer, int offset, int count);
        void Close();
    }
    internal struct NamedFlag
    {
        public string Name;
        public bool Value;
    }
    /// <summary>
    /// None is -1, so default(TokenKind) is 0, which is Identifier and not None; numbering then
    /// runs contiguously to End = 15.
    /// </summary>
    internal enum TokenKind : int
    {
        None = -1,
        Identifier,
        Number,
        String,
        Comma,
        Colon,
        Semicolon,
        Equals,
        OpenParen,
        CloseParen,
        OpenBracket,
        CloseBracket,
        OpenBrace,
        CloseBrace,
        Whitespace,
        Comment,
        End,
    }
    /// <summary>
    /// Most operations come in pairs, one taking a czzjq node and one taking an sncjv path, and
    /// mutating calls return a czzjq. GetPath converts a node into a path. GetChildren filters by
    /// NodeType and defaults to All.
    /// </summary>
    internal interface INodeFileSystem : IPropertyAccessor, INodeFactory, IDisposable, hsxdo
    {
        string Name
        {
            get;
        }
        emjzx Capabilities
        {
            get;
        }
        object Tag
        {
            get;
            set;
        }
        czzjq CreateChild(czzjq parent, czzjq child);
        czzjq CreateChild(sncjv parentPath, czzjq child);
        czzjq Rename(czzjq node, string newName);
        czzjq Rename(sncjv path, string newName);
        czzjq Copy(czzjq source, czzjq targetDirectory);
        czzjq Copy(czzjq source, sncjv targetPath);
        czzjq Copy(sncjv sourcePath, czzjq targetDirectory);
        czzjq Move(czzjq source, czzjq targetDirectory);
        czzjq Move(sncjv sourcePath, sncjv targetPath);
        czzjq Move(sncjv sourcePath, czzjq targetDirectory);
        czzjq Move(czzjq source, sncjv targetPath);
        czzjq Delete(czzjq node);
        czzjq Delete(sncjv path);
        Rebex.IO.FileSystem.NodeContent GetContent(sncjv path, Rebex.IO.FileSystem.NodeContentParameters parameters);
        Rebex.IO.FileSystem.NodeContent GetContent(czzjq node, Rebex.IO.FileSystem.NodeContentParameters parameters);
        czzjq SaveContent(sncjv path, Rebex.IO.FileSystem.NodeContent content);
        czzjq SaveContent(czzjq node, Rebex.IO.FileSystem.NodeContent content);
        czzjq SetAttributes(czzjq node, Rebex.IO.FileSystem.NodeAttributes attributes);
        czzjq SetAttributes(sncjv path, Rebex.IO.FileSystem.NodeAttributes attributes);
        long GetLength(czzjq node);
        long GetLength(sncjv path);
        Rebex.IO.FileSystem.NodeAttributes GetAttributes(czzjq node);
        Rebex.IO.FileSystem.NodeAttributes GetAttributes(sncjv path);
        Rebex.IO.FileSystem.NodeTimeInfo GetTimeInfo(czzjq node);
        Rebex.IO.FileSystem.NodeTimeInfo GetTimeInfo(sncjv path);
        czzjq SetTimeInfo(czzjq node, Rebex.IO.FileSystem.NodeTimeInfo timeInfo);
        czzjq SetTimeInfo(sncjv path, Rebex.IO.FileSystem.NodeTimeInfo timeInfo);
        IEnumerable<TNode> GetChildren<TNode>(czzjq parent, Rebex.IO.FileSystem.NodeType nodeType = Rebex.IO.FileSystem.NodeType.All) where TNode : class, czzjq;
        IEnumerable<TNode> GetChildren<TNode>(sncjv parentPath, Rebex.IO.FileSystem.NodeType nodeType = Rebex.IO.FileSystem.NodeType.All) where TNode : class, czzjq;
        sncjv GetPath(czzjq node);
    }
    internal interface IKeyDeriver : IDisposable
    {
        yikip DeriveKey(miygm<byte> secret, Rebex.Security.Cryptography.KeyDerivationParameters parameters);
    }
    internal interface IPropertyAccessor
    {
        /// <summary>
        /// Values are read and written by name on an untyped target, with the type fixed by the
        /// generic argument at each call.
        /// </summary>
        T GetValue<T>(object target, string name);
        void SetValue<T>(object target, string name, T value);
    }
    internal interface IByteTransform
    {
        byte[] Transform(byte[] data);
    }
    internal delegate Task<qvxks> ConnectHandler(EndPoint targetEndPoint);
    internal interface IKeyInfoProvider
    {
        System.Security.Cryptography.CspParameters GetCspParameters();
        Rebex.Security.Cryptography.Pkcs.PublicKeyInfo GetPublicKeyInfo();
        /// <summary>
        /// The forExport flag is the only input that changes what private key info is requested.
        /// </summary>
        Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo GetPrivateKeyInfo(bool forExport);
    }
    internal enum ValidationMode : int
    {
        Default,
        Skip,
    }
    /// <summary>
    /// TLS hello extension code points in a ushort. The implicit values are MaxFragmentLength 1,
    /// UseSrtp 14, Heartbeat 15, ALPN 16, ClientCertificateType 19, Padding 21, and EarlyData
    /// through PskKeyExchangeModes 42 to 45.
    /// </summary>
    internal enum HelloExtensionType : ushort
    {
        ServerName = 0,
        MaxFragmentLength,
        StatusRequest = 5,
        SupportedGroups = 10,
        SignatureAlgorithms = 13,
        UseSrtp,
        Heartbeat,
        ApplicationLayerProtocolNegotiation,
        SignedCertificateTimestamp = 18,
        ClientCertificateType,
        ServerCertificateType = 20,
        Padding,
        PreSharedKey = 41,
        EarlyData,
        SupportedVersions,
        Cookie,
        PskKeyExchangeModes,
        CertificateAuthorities = 47,
        OidFilters = 48,
        PostHandshakeAuth = 49,
        SignatureAlgorithmsCert = 50,
        KeyShare = 51,
    }
    /// <summary>
    /// Adds, on top of suite lookup, two builders keyed by suite and hmfqf secret, each with and
    /// without phghc options: one yields IRecordProtection and the other xiyzx.
    /// </summary>
    internal interface ICipherFactory : ICipherSuiteProvider, IDisposable
    {
        IRecordProtection CreateRecordProtection(Rebex.Net.Tls13.StandardCipherSuite suite, hmfqf secret, phghc options);
        IRecordProtection CreateRecordProtection(Rebex.Net.Tls13.StandardCipherSuite suite, hmfqf secret);
        xiyzx CreateProcessor(Rebex.Net.Tls13.StandardCipherSuite suite, hmfqf secret, phghc options);
        xiyzx CreateProcessor(Rebex.Net.Tls13.StandardCipherSuite suite, hmfqf secret);
    }
    /// <summary>
    /// The states form a graph through NextStates and PreviousState. Each of the seventeen Handle
    /// overloads takes one message type and returns the records to send as shsag&lt;igeeu&gt;, so
    /// the static type of the message chooses the overload. Read and write secrets are looked up by
    /// KeyScheduleType.
    /// </summary>
    internal interface IHandshakeState : IDisposable
    {
        wgpqa Context
        {
            get;
        }
        xakxg Kind
        {
            get;
        }
        long Id
        {
            get;
        }
        IEnumerable<IHandshakeState> NextStates
        {
            get;
        }
        adbbb<IHandshakeState> PreviousState
        {
            get;
        }
        IEnumerable<msikm> Triggers
        {
            get;
        }
        adbbb<bhrdj> Secret
        {
            get;
        }
        shsag<igeeu> Handle(asifz message);
        shsag<igeeu> Handle(iixgm message);
        shsag<igeeu> Handle(vvgdc message);
        shsag<igeeu> Handle(avmvf message);
        shsag<igeeu> Handle(yuenh message);
        shsag<igeeu> Handle(gicru message);
        shsag<igeeu> Handle(oisax message);
        shsag<igeeu> Handle(nttkf message);
        shsag<igeeu> Handle(qvgrg message);
        shsag<igeeu> Handle(tdluq message);
        shsag<igeeu> Handle(rkqbc message);
        shsag<igeeu> Handle(dkzys message);
        shsag<igeeu> Handle(comwl message);
        shsag<igeeu> Handle(dwelr message);
        shsag<igeeu> Handle(ebyrw message);
        shsag<igeeu> Handle(nzoql message);
        shsag<igeeu> Handle(cyobm message);
        adbbb<bhrdj> GetReadSecret(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType scheduleType);
        adbbb<bhrdj> GetWriteSecret(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType scheduleType);
        void Clear();
    }
    internal enum RecordLayerState : int
    {
        Plaintext,
        Handshake,
        Encrypted,
    }
    internal interface IBufferPool<T0>
    {
        /// <summary>
        /// Rent and Return both use uhdda&lt;T0&gt;, so a rented buffer goes back in the same
        /// wrapper.
        /// </summary>
        uhdda<T0> Rent(int size);
        void Return(uhdda<T0> buffer);
    }
    /// <summary>
    /// Holds the TLS 1.3 handshake codes with ClientHello 1 and EndOfEarlyData 5 by increment. It
    /// also holds local events from Initialize (111) to Complete (118), numbered apart from the
    /// wire codes listed above them.
    /// </summary>
    internal enum HandshakeType : byte
    {
        HelloRequest = 0,
        ClientHello,
        ServerHello = 2,
        NewSessionTicket = 4,
        EndOfEarlyData,
        EncryptedExtensions = 8,
        Certificate = 11,
        CertificateRequest = 13,
        CertificateVerify = 15,
        Finished = 20,
        KeyUpdate = 24,
        MessageHash = 254,
        Initialize = 111,
        Flush,
        Close,
        Alert,
        Error,
        Timeout,
        Cancel,
        Complete,
    }
}
