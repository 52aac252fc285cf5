/*
 * More shared declarations: a read-only property bag, a factory and a directory contract for the
 * node tree, a symmetric cipher contract, stage and status enums, ALPN identifier constants, and a
 * struct that views one array reference as bytes, 32-bit words or 64-bit words.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
namespace zhboo
{
    /// <summary>
    /// Has only a getter indexer plus key and value collections, so the interface offers no way to
    /// change entries.
    /// </summary>
    internal interface IReadOnlyPropertyBag
    {
        object this[string key]
        {
            get;
        }
        ICollection<string> Keys
        {
            get;
        }
        ICollection<object> Values
        {
            get;
        }
        bool ContainsKey(string key);
        IEnumerator<KeyValuePair<string, object>> GetEnumerator();
    }
    internal interface INodeFactory
    {
        /// <summary>
        /// Each create call takes the new name, the parent IDirectoryNode and an rnxnt context.
        /// </summary>
        IReferenceNode CreateReference(string name, IDirectoryNode parent, rnxnt context);
        whnqp CreateFile(string name, IDirectoryNode parent, rnxnt context);
        IDirectoryNode CreateDirectory(string name, IDirectoryNode parent, rnxnt context);
    }
    internal enum SessionStage : byte
    {
        None,
        Initialized,
        Connecting,
        Connected,
        Negotiating,
        Established,
        Closing,
        Closed,
        Failed,
    }
    internal interface IFileSystemEntry : znrux
    {
        fkcgl GetInfo();
    }
    internal enum ValidationResult : byte
    {
        Unknown,
        Valid,
        Invalid,
    }
    /// <summary>
    /// The negative values, from Cancelled -4 to ProtocolError -1, are set apart from the positive
    /// ones, and no member is 0. Unknown is declared last but equals 12.
    /// </summary>
    internal enum StatusCode : int
    {
        Cancelled = -4,
        TimedOut,
        ConnectionClosed,
        ProtocolError,
        Success = 1,
        Pending,
        NotFound,
        AccessDenied,
        AlreadyExists,
        InvalidArgument,
        NotSupported = 10,
        Busy = 16,
        Unavailable,
        LimitExceeded = 19,
        Conflict,
        BadRequest = 22,
        Unauthorized,
        Forbidden,
        Gone,
        TooLarge,
        Unsupported,
        Locked,
        ServerError = 30,
        Unknown = 12,
    }
    /// <summary>
    /// ALPN identifiers are exact octet strings in the TLS extension numbered 16, so case and
    /// punctuation must stay as written.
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
    [Flags]
    internal enum AccessFlags : int
    {
        None = 0,
        Read,
        Write,
        Create = 4,
        Delete = 8,
        List = 16,
        /// <summary>
        /// All is 31, the union of the five bits from Read (1) to List (16).
        /// </summary>
        All = Delete | Create | Write | List | Read,
    }
    internal enum ProcessingMode : int
    {
        Default = 0,
        Strict,
        Lenient,
    }
    /// <summary>
    /// The members match by name and type the key, IV, key size and transform members of
    /// SymmetricAlgorithm.
    /// </summary>
    internal interface ISymmetricCipher
    {
        byte[] Key
        {
            get;
            set;
        }
        byte[] IV
        {
            get;
            set;
        }
        int KeySize
        {
            get;
            set;
        }
        KeySizes[] LegalKeySizes
        {
            get;
        }
        ICryptoTransform CreateEncryptor();
        ICryptoTransform CreateEncryptor(byte[] key, byte[] iv);
        ICryptoTransform CreateDecryptor();
        ICryptoTransform CreateDecryptor(byte[] key, byte[] iv);
        void GenerateKey();
        void GenerateIV();
    }
    internal interface IDirectoryNode : czzjq, IEnumerable<czzjq>, System.Collections.IEnumerable
    {
        IEnumerable<IDirectoryNode> GetDirectories();
        IEnumerable<whnqp> GetFiles();
        czzjq GetChild(czzjq node);
        INodeFileSystem GetFileSystem();
    }
    internal enum CompressionType : byte
    {
        None,
        Deflate,
        Zlib,
        /// <summary>
        /// Unknown is pinned at 255, the top of the byte range, away from the small method numbers.
        /// </summary>
        Unknown = 255,
    }
    /// <summary>
    /// All three fields share offset 0, so one array reference written through any field can be
    /// read through the others as byte, ulong or uint elements without copying.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct ArrayOverlay
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public byte[] Bytes;
        [System.Runtime.InteropServices.FieldOffset(0)]
        public ulong[] UInt64s;
        [System.Runtime.InteropServices.FieldOffset(0)]
        public uint[] UInt32s;
    }
}
