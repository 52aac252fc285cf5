/*
 * Three groups of SSH client code are defined here. The first is a key whose public half is parsed
 * locally and whose signatures come from an agent client. The second is a named-pipe transport
 * that reaches either the fixed OpenSSH agent pipe or a per-user Pageant pipe, whose name is built
 * from the Windows user name and a SHA-256 hash of memory protected by CryptProtectMemory. The
 * third is a set of SSH transport messages. Each message writes a leading type byte and its fields
 * in protocol order through dexln, and parses through a constructor that rejects any other type
 * byte with an SshException. The KEXINIT message also negotiates each algorithm by taking the
 * first entry of the peer's list that this side also offers.
 */
namespace galnovex
{
    /// <summary>
    /// Identity, size and fingerprint all come from the parsed public key. Signing is delegated to
    /// the agent client passed in, objke never yields a certificate, and shuep always reports true.
    /// </summary>
    internal sealed class ypvay : bxrpv
    {
        private readonly afxxm agentProtocolClient;
        private readonly Rebex.Net.SshPublicKey publicKey;
        private string comment;
        /// <summary>
        /// A null agent client throws before any field is set. The blob is parsed last, so a
        /// malformed blob throws from the constructor and no instance is returned.
        /// </summary>
        public ypvay(byte[] publicKeyBlob, string keyComment, afxxm sshAgentProtocolClient)
        {
            if (sshAgentProtocolClient == null)
            {
                throw new System.ArgumentNullException("sshAgentProtocolClient");
            }
            // A null comment is stored as an empty string, so gorpd never returns null.
            gorpd = keyComment ?? string.Empty;
            agentProtocolClient = sshAgentProtocolClient;
            publicKey = new Rebex.Net.SshPublicKey(publicKeyBlob);
        }

        public string gorpd
        {
            get
            {
                return comment;
            }
            private set
            {
                comment = value;
            }
        }

        public Rebex.Net.SshHostKeyAlgorithm zvyip
        {
            get
            {
                return publicKey.KeyAlgorithm;
            }
        }

        public int gfvro
        {
            get
            {
                return publicKey.KeySize;
            }
        }

        public Rebex.Security.Certificates.Certificate objke
        {
            get
            {
                return null;
            }
        }

        public Rebex.Net.SshFingerprint weoeg
        {
            get
            {
                return publicKey.Fingerprint;
            }
        }

        /// <summary>
        /// The agent receives this key, the data converted to twqcv, and flags chosen from the
        /// algorithm name; the agent's reply is turned into an array with ladlc. With wrapSignature
        /// false that array is returned as is, otherwise it passes through wgmrd.iwsga first.
        /// </summary>
        public byte[] yfqgk(byte[] data, string algorithm, bool wrapSignature)
        {
            // Null data is rejected here, before the agent is contacted.
            if (data == null)
            {
                throw new System.ArgumentNullException("data");
            }
            afxxm.llrca signatureFlags = GetSignatureFlags(algorithm);
            twqcv<byte> signature = agentProtocolClient.wdvdr(this, (twqcv<byte>)data, signatureFlags);
            byte[] result = signature.ladlc();
            if (!wrapSignature)
            {
                return result;
            }
            result = wgmrd.iwsga(result);
            return result;
        }

        public byte[] kublz()
        {
            return publicKey.GetPublicKey();
        }

        public byte[] fcmsk(string algorithm)
        {
            return publicKey.mzbxw(algorithm);
        }

        public bool shuep
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Names that share a flag are grouped: "ssh-rsa" and "ssh-dss" give ltulk, both SHA-256
        /// RSA names give ytood, and "rsa-sha2-512" gives oeuup. Any other name, including null (a
        /// C# string switch sends null to default), gives catmc.
        /// </summary>
        private static afxxm.llrca GetSignatureFlags(string algorithm)
        {
            switch (algorithm)
            {
                case "ssh-rsa":
                case "ssh-dss":
                    return afxxm.llrca.ltulk;
                case "ssh-rsa-sha256@ssh.com":
                case "rsa-sha2-256":
                    return afxxm.llrca.ytood;
                case "rsa-sha2-512":
                    return afxxm.llrca.oeuup;
                default:
                    return afxxm.llrca.catmc;
            }
        }
    }

    /// <summary>
    /// Because this is a struct, a copy holds the same pipe reference. Clearing the field in gtbei
    /// on one copy leaves other copies still pointing at the closed stream.
    /// </summary>
    internal struct rufau : qdlez, System.IDisposable
    {
        private System.IO.Pipes.NamedPipeClientStream pipe;
        public const string cdoiz = "openssh-ssh-agent";
        private const string GetUserNameExErrorMessage = "Cannot connect to Pageant pipe. Method GetUserNameExW failed with error: '{0:x8}'.";
        private const string GetUserNameErrorMessage = "Cannot connect to Pageant pipe. Method GetUserName failed with error: '{0:x8}'.";
        /// <summary>
        /// The OpenSsh type connects to the fixed cdoiz pipe, and every other agent type uses the
        /// lazily built Pageant name. Connect waits up to timeout milliseconds and throws if no
        /// server pipe accepts in that time.
        /// </summary>
        public void ksgck(Rebex.Net.SshAuthenticationAgentType agentType, int timeout)
        {
            string pipeName = agentType == Rebex.Net.SshAuthenticationAgentType.OpenSsh ? cdoiz : rufau.pzbry.hzbnv.Value;
            pipe = new System.IO.Pipes.NamedPipeClientStream(pipeName);
            pipe.Connect(timeout);
        }

        /// <summary>
        /// The field is cleared before Close, so a second call, or Dispose after gtbei, finds null
        /// and does nothing.
        /// </summary>
        public void gtbei()
        {
            System.IO.Pipes.NamedPipeClientStream currentPipe = pipe;
            pipe = null;
            if (currentPipe != null)
            {
                currentPipe.Close();
            }
        }

        /// <summary>
        /// The whole segment (array, offset, count) is written in one call, and its count is
        /// reported as the number of bytes written.
        /// </summary>
        public int ydeim(twqcv<byte> buffer)
        {
            pipe.Write(buffer.yqnzg, buffer.yuhze, buffer.vczol);
            return buffer.vczol;
        }

        /// <summary>
        /// Read may return fewer bytes than the segment holds, and returns 0 at end of stream, so
        /// callers must loop until they have a full reply.
        /// </summary>
        public int auypb(twqcv<byte> buffer)
        {
            return pipe.Read(buffer.yqnzg, buffer.yuhze, buffer.vczol);
        }

        public void Dispose()
        {
            gtbei();
        }

        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static class pzbry
        {
            /// <summary>
            /// This is the error code that the sizing call of GetUserNameExW must leave for
            /// GetCurrentUserName to continue with a buffer; any other code switches to the
            /// GetUserNameW fallback.
            /// </summary>
            internal const uint hfvew = 234u;
            private const int ErrorInsufficientBuffer = 122;
            public const int isqnx = 8;
            public const int qjwit = 16;
            public const int tpzav = 1;
            public const string urufi = "pageant";
            /// <summary>
            /// Filled as pageant.{user name}.{hash suffix} by BuildPageantPipeName.
            /// </summary>
            public const string fmswk = "pageant.{0}.{1}";
            [System.Runtime.InteropServices.DllImport("secur32.dll", EntryPoint = "GetUserNameExW", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
            public static extern byte GetUserNameExW(int nameFormat, [System.Runtime.InteropServices.Out] char[] lpNameBuffer, ref uint nSize);

            [System.Runtime.InteropServices.DllImport("crypt32.dll", EntryPoint = "CryptProtectMemory", ExactSpelling = true, SetLastError = true)]
            public static extern int CryptProtectMemory(System.IntPtr pDataIn, uint cbDataIn, uint dwFlags);

            [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "GetUserNameW", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
            public static extern int GetUserNameW([System.Runtime.InteropServices.Out] char[] lpBuffer, ref uint nSize);

            [twiit]
            public static twqcv<byte> mauzj = (twqcv<byte>)System.Text.Encoding.ASCII.GetBytes("Pageant");
            /// <summary>
            /// Addition binds tighter than &amp;, so this is (7 + 1 + 16 - 1) &amp; -16 = 23 &amp;
            /// -16 = 16. That is, the 7 ASCII bytes plus a terminator, rounded up to a multiple of
            /// 16, as CryptProtectMemory requires sizes in whole 16-byte blocks.
            /// </summary>
            public static readonly int atqcz = mauzj.vczol + 1 + 16 - 1 & -16;
            /// <summary>
            /// ExecutionAndPublication runs the factory at most once, even under concurrent first
            /// access. If the factory throws, Lazy caches the exception and rethrows it on every
            /// later Value read.
            /// </summary>
            public static System.Lazy<string> hzbnv = new System.Lazy<string>(new System.Func<string>(BuildPageantPipeName), System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
            private static string BuildPageantPipeName()
            {
                // When xevry.eqytu is false, no Windows calls are made and the pipe name is empty.
                if (!xevry.eqytu)
                {
                    return string.Empty;
                }
                string userName = GetCurrentUserName();
                // The user name is looked up first, so a failing user-name lookup throws before
                // any memory is protected or hashed.
                string suffix = ComputePipeNameSuffix();
                return string.Format(fmswk, userName, suffix);
            }
            [System.Security.SecuritySafeCritical]
            private static string ComputePipeNameSuffix()
            {
                twqcv<byte> protectedData = twqcv<byte>.nmkwy;
                twqcv<byte> lengthPrefix = twqcv<byte>.nmkwy;
                try
                {
                    protectedData = eyczm.ruzyn<byte>(qbjsu<byte>.lsrtl.drslp(atqcz), 0, atqcz);
                    hhgja.xmfuw<byte>(protectedData);
                    mauzj.ozscp(protectedData);
                    // The buffer is pinned so that the native call gets a fixed address. It is
                    // released in the finally block even if the call throws.
                    pwumw pinned = (pwumw)protectedData;
                    try
                    {
                        CryptProtectMemory(pinned.qwpqb(), (uint)pinned.hmizf, 1u);
                    }
                    finally
                    {
                        pinned.xhrph();
                    }
                    using (Rebex.Security.Cryptography.HashingAlgorithm hashAlgorithm = new Rebex.Security.Cryptography.HashingAlgorithm(Rebex.Security.Cryptography.HashingAlgorithmId.SHA256))
                    {
                        using (Rebex.Security.Cryptography.IHashTransform transform = hashAlgorithm.CreateTransform())
                        {
                            // The prefix is built from protectedData.vczol (16 here) by
                            // aqjgp.yiski and hashed ahead of the protected bytes, so the hash
                            // input is 4 + 16 = 20 bytes.
                            lengthPrefix = eyczm.ruzyn<byte>(qbjsu<byte>.lsrtl.drslp(4), 0, 4);
                            aqjgp.yiski(lengthPrefix.yqnzg, 0, protectedData.vczol);
                            transform.Process(lengthPrefix.yqnzg, 0, lengthPrefix.vczol);
                            transform.Process(protectedData.yqnzg, protectedData.yuhze, protectedData.vczol);
                            return vsbil.asoqq(transform.GetHash());
                        }
                    }
                }
                finally
                {
                    // Both buffers start as nmkwy. uvgli tells whether a rental actually took
                    // place, so a failure before renting returns nothing to the pool, and rented
                    // buffers go back with the true flag.
                    if (!protectedData.uvgli)
                    {
                        qbjsu<byte>.lsrtl.ktqav(protectedData.yqnzg, true);
                    }
                    if (!lengthPrefix.uvgli)
                    {
                        qbjsu<byte>.lsrtl.ktqav(lengthPrefix.yqnzg, true);
                    }
                }
            }
            [System.Security.SecuritySafeCritical]
            private static string GetCurrentUserName()
            {
                twqcv<char> buffer = twqcv<char>.nmkwy;
                try
                {
                    uint size = 0u;
                    GetUserNameExW(8, null, ref size);
                    // GetLastWin32Error is read right after the native call, because SetLastError
                    // = true captures it only for the most recent P/Invoke.
                    if (System.Runtime.InteropServices.Marshal.GetLastWin32Error() != 234L)
                    {
                        return GetCurrentUserNameFallback();
                    }
                    buffer = eyczm.ruzyn<char>(qbjsu<char>.lsrtl.drslp((int)size), 0, (int)size);
                    byte result = GetUserNameExW(8, buffer.yqnzg, ref size);
                    int error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    if (result == 0)
                    {
                        throw new Rebex.Net.SshException(vsbil.yaxws(GetUserNameExErrorMessage, error));
                    }
                    int atIndex = System.Array.IndexOf<char>(buffer.yqnzg, '@');
                    // The name is cut at the first '@' in the underlying array; for "user@realm"
                    // the '@' is at index 4, giving "user". Without an '@', the last char (the
                    // terminator counted in size) is dropped.
                    twqcv<char> name = atIndex > -1 ? buffer.Slice(0, atIndex) : buffer.Slice(0, buffer.vczol - 1);
                    return new string(name.yqnzg, name.yuhze, name.vczol);
                }
                finally
                {
                    if (!buffer.uvgli)
                    {
                        qbjsu<char>.lsrtl.ktqav(buffer.yqnzg, true);
                    }
                }
            }
            [System.Security.SecuritySafeCritical]
            private static string GetCurrentUserNameFallback()
            {
                twqcv<char> buffer = twqcv<char>.nmkwy;
                try
                {
                    uint size = 0u;
                    GetUserNameW(null, ref size);
                    int error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    if (error != ErrorInsufficientBuffer)
                    {
                        throw new Rebex.Net.SshException(vsbil.yaxws(GetUserNameErrorMessage, error));
                    }
                    buffer = eyczm.ruzyn<char>(qbjsu<char>.lsrtl.drslp((int)size), 0, (int)size);
                    if (GetUserNameW(buffer.yqnzg, ref size) == 0)
                    {
                        int lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        throw new Rebex.Net.SshException(vsbil.yaxws(GetUserNameErrorMessage, lastError));
                    }
                    return new string(buffer.yqnzg, buffer.yuhze, buffer.vczol - 1);
                }
                finally
                {
                    if (!buffer.uvgli)
                    {
                        qbjsu<char>.lsrtl.ktqav(buffer.yqnzg, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The fields follow the SSH disconnect message, type 1: a uint32 reason code, a description
    /// and a language tag, written and read in that order.
    /// </summary>
    internal class rlnbe : hcwdz
    {
        private uint reasonCode;
        private string description;
        private string languageTag;
        public msxzs rwtbl
        {
            get
            {
                // Codes outside 1..15 fold to bkhch; for example 0 and 16 both give bkhch, while
                // 11 is cast straight to msxzs.
                if (reasonCode < 1u || reasonCode > 15u)
                {
                    return msxzs.bkhch;
                }
                return (msxzs)reasonCode;
            }
        }

        public string xooxr
        {
            get
            {
                return description;
            }
        }

        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 1);
            hcwdz.qfctk(writer, reasonCode);
            hcwdz.xcqch(writer, description);
            hcwdz.xcqch(writer, languageTag);
        }

        public rlnbe(uint code, string text)
        {
            reasonCode = code;
            // Trailing periods are stripped, so "Closed by user." is sent as "Closed by user".
            // text must not be null, because TrimEnd is called on it.
            description = text.TrimEnd(new char[]{'.'});
            languageTag = "";
        }

        public rlnbe(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 1)
            {
                // Every parsing constructor below rejects a wrong type byte this same way, with
                // reason fovdc and the received number in the message.
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            reasonCode = reader.ppyyy();
            description = reader.qhqri();
            languageTag = reader.qhqri();
        }
    }

    /// <summary>
    /// Type 2 carries one opaque payload.
    /// </summary>
    internal class hhcdn : hcwdz
    {
        private byte[] payload;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 2);
            // A null payload is written as a bare zero uint32, so the message still has a complete
            // body.
            if (payload != null)
            {
                hcwdz.bkawx(writer, payload, false);
                return;
            }
            hcwdz.qfctk(writer, 0u);
        }

        public hhcdn(byte[] data)
        {
            payload = data;
        }

        public hhcdn(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 2)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            payload = reader.cmwcw();
        }

        /// <summary>
        /// Shared instance with an empty payload; callers must not change its array.
        /// </summary>
        public static readonly hhcdn vyeeb = new hhcdn(new byte[0]);
    }

    /// <summary>
    /// The type 4 body is parsed as an always-display flag, a message and a language tag, but only
    /// the message is exposed, through mwaeh.
    /// </summary>
    internal class qaigc : hcwdz
    {
        private bool alwaysDisplay;
        private string message;
        private string languageTag;
        public string mwaeh
        {
            get
            {
                return message;
            }
        }

        public qaigc(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 4)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            alwaysDisplay = reader.alrgn();
            message = reader.qhqri();
            languageTag = reader.qhqri();
        }
    }

    /// <summary>
    /// Type 6 with a single service-name string; ugeih below has the same layout under type 5.
    /// </summary>
    internal class htpgh : hcwdz
    {
        private string serviceName;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 6);
            hcwdz.xcqch(writer, serviceName);
        }

        public htpgh(string name)
        {
            serviceName = name;
        }

        public htpgh(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 6)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            serviceName = reader.qhqri();
        }
    }

    internal class ugeih : hcwdz
    {
        private string serviceName;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 5);
            hcwdz.xcqch(writer, serviceName);
        }

        public ugeih(string name)
        {
            serviceName = name;
        }

        public ugeih(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 5)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            serviceName = reader.qhqri();
        }
    }

    /// <summary>
    /// Type 3 carrying one int sequence number, written with dydar and read with pasxc.
    /// </summary>
    internal class ekkcc : hcwdz
    {
        private int sequenceNumber;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 3);
            hcwdz.dydar(writer, sequenceNumber);
        }

        public ekkcc(int sequence)
        {
            sequenceNumber = sequence;
        }

        public ekkcc(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 3)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            sequenceNumber = reader.pasxc();
        }
    }

    /// <summary>
    /// Extension names are matched ignoring case, so "Server-Sig-Algs" and "server-sig-algs" share
    /// one entry.
    /// </summary>
    internal class nkcjw : hcwdz
    {
        private System.Collections.Generic.Dictionary<string, byte[]> extensions = new System.Collections.Generic.Dictionary<string, byte[]>(System.StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Returns null when the extension is absent. An empty value splits into a one-element
        /// array holding an empty string, and "a,b" gives {"a","b"}.
        /// </summary>
        public string[] rvyqf()
        {
            byte[] value;
            if (!extensions.TryGetValue("server-sig-algs", out value))
            {
                return null;
            }
            return Rebex.EncodingTools.ASCII.GetString(value).Split(new char[]{','});
        }

        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 7);
            // The count precedes the pairs, and pairs come out in dictionary enumeration order,
            // which the format does not constrain.
            hcwdz.dydar(writer, extensions.Count);
            foreach (System.Collections.Generic.KeyValuePair<string, byte[]> extension in extensions)
            {
                hcwdz.xcqch(writer, extension.Key);
                hcwdz.bkawx(writer, extension.Value, false);
            }
        }

        public nkcjw()
        {
        }

        public nkcjw(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 7)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }

            // A count of zero or less reads no pairs. A repeated name overwrites the earlier
            // value, so the last occurrence wins.
            int remaining = reader.pasxc();
            while (remaining-- > 0)
            {
                string name = reader.qhqri();
                byte[] value = reader.cmwcw();
                extensions[name] = value;
            }
        }
    }

    /// <summary>
    /// This is the type 20 KEXINIT body: a 16-byte cookie, ten name lists, the first-packet-follows
    /// flag and a reserved uint32. The properties expose the algorithm lists, and the
    /// client-to-server and server-to-client pairs are kept apart for ciphers, MACs and
    /// compression.
    /// </summary>
    internal class jmyxv : hcwdz
    {
        private byte[] cookie;
        private string[] kexAlgorithms;
        private string[] hostKeyAlgorithms;
        private string[] encryptionClientToServer;
        private string[] encryptionServerToClient;
        private string[] macClientToServer;
        private string[] macServerToClient;
        private string[] compressionClientToServer;
        private string[] compressionServerToClient;
        private string[] languagesClientToServer;
        private string[] languagesServerToClient;
        private bool firstKexPacketFollows;
        internal string[] ifdbv
        {
            get
            {
                return kexAlgorithms;
            }
            private set
            {
                kexAlgorithms = value;
            }
        }

        internal string[] wpcih
        {
            get
            {
                return hostKeyAlgorithms;
            }
            private set
            {
                hostKeyAlgorithms = value;
            }
        }

        internal string[] ueorb
        {
            get
            {
                return encryptionClientToServer;
            }
            private set
            {
                encryptionClientToServer = value;
            }
        }

        internal string[] ssroy
        {
            get
            {
                return encryptionServerToClient;
            }
            private set
            {
                encryptionServerToClient = value;
            }
        }

        internal string[] vnwts
        {
            get
            {
                return macClientToServer;
            }
            private set
            {
                macClientToServer = value;
            }
        }

        internal string[] tiyoz
        {
            get
            {
                return macServerToClient;
            }
            private set
            {
                macServerToClient = value;
            }
        }

        internal string[] enivg
        {
            get
            {
                return compressionClientToServer;
            }
            private set
            {
                compressionClientToServer = value;
            }
        }

        internal string[] edjyj
        {
            get
            {
                return compressionServerToClient;
            }
            private set
            {
                compressionServerToClient = value;
            }
        }

        public bool ksqyb
        {
            get
            {
                return firstKexPacketFollows;
            }
        }

        /// <summary>
        /// True only when this instance lists "ext-info-s" and the other lists "ext-info-c".
        /// </summary>
        public bool lfcuj(jmyxv other)
        {
            return System.Array.IndexOf<string>(ifdbv, "ext-info-s") >= 0 && !(System.Array.IndexOf<string>(other.ifdbv, "ext-info-c") < 0);
        }

        public bool vixvy()
        {
            return System.Array.IndexOf<string>(ifdbv, "kex-strict-s-v00@openssh.com") >= 0;
        }

        /// <summary>
        /// The two lists must agree on their first key-exchange name and their first host-key name.
        /// This is the SSH rule for whether a guessed first key-exchange packet matches; an empty
        /// list on either side gives false.
        /// </summary>
        public bool zvwsz(jmyxv other)
        {
            if (ifdbv.Length == 0 || other.ifdbv.Length == 0)
            {
                return false;
            }
            if (wpcih.Length == 0 || other.wpcih.Length == 0)
            {
                return false;
            }
            if (ifdbv[0] != other.ifdbv[0])
            {
                return false;
            }
            if (wpcih[0] != other.wpcih[0])
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Order comes from preferred, because it drives the outer loop. Preferred {a, b} against
        /// supported {b, a} gives a. No common name gives null, and a null array throws.
        /// </summary>
        private static string Negotiate(string[] preferred, string[] supported)
        {
            for (int i = 0; i < preferred.Length; i++)
            {
                for (int j = 0; j < supported.Length; j++)
                {
                    if (preferred[i] == supported[j])
                    {
                        return supported[j];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both choices follow the other side's order. If either maps to None, the result is null.
        /// Otherwise groupSize picks the exchange object: -1 gives bpdcf with a curve name and key
        /// size, 0 gives zshow, and any other value, such as 2048, falls through to uvdcf with that
        /// group size.
        /// </summary>
        public wgmrd lgmed(jmyxv other, out Rebex.Net.SshKeyExchangeAlgorithm keyExchangeAlgorithm, out string keyExchangeName, out Rebex.Net.SshHostKeyAlgorithm hostKeyAlgorithm, out string hostKeyName)
        {
            keyExchangeName = Negotiate(other.ifdbv, ifdbv);
            Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm;
            int groupSize, keySize;
            string curveName;
            keyExchangeAlgorithm = Rebex.Net.SshCipher.yphrv(keyExchangeName, out hashAlgorithm, out groupSize, out keySize, out curveName);
            hostKeyName = Negotiate(other.wpcih, wpcih);
            hostKeyAlgorithm = Rebex.Net.SshCipher.kueok(hostKeyName);
            if (keyExchangeAlgorithm == Rebex.Net.SshKeyExchangeAlgorithm.None || hostKeyAlgorithm == Rebex.Net.SshHostKeyAlgorithm.None)
            {
                return null;
            }
            if (groupSize != -1)
            {
                if (groupSize == 0)
                {
                    return new zshow(hostKeyName, hashAlgorithm);
                }
            }
            else
            {
                return new bpdcf(hostKeyName, curveName, hashAlgorithm, keySize);
            }
            return new uvdcf(groupSize, hostKeyName, hashAlgorithm);
        }

        public jiryi vqheb(jmyxv other, Rebex.Net.SshParameters parameters)
        {
            // The true flag marks this as the client-to-server direction, and gufzv passes false
            // for the other direction. A jiryi whose oyotu is null stands for an unusable cipher,
            // so null is returned instead.
            jiryi cipher = new jiryi(Negotiate(other.ueorb, ueorb), true, parameters);
            if (cipher.oyotu == null)
            {
                return null;
            }
            return cipher;
        }

        public jiryi gufzv(jmyxv other, Rebex.Net.SshParameters parameters)
        {
            jiryi cipher = new jiryi(Negotiate(other.ssroy, ssroy), false, parameters);
            if (cipher.oyotu == null)
            {
                return null;
            }
            return cipher;
        }

        public wqvff vtnbz(jmyxv other)
        {
            return wqvff.udtjr(Negotiate(other.vnwts, vnwts));
        }

        public wqvff wezdu(jmyxv other)
        {
            return wqvff.udtjr(Negotiate(other.tiyoz, tiyoz));
        }

        /// <summary>
        /// The result is a name only when the agreed compression is a zlib variant; "none",
        /// anything else, or no common name gives null.
        /// </summary>
        public string robdg(jmyxv other)
        {
            return FilterCompression(Negotiate(other.enivg, enivg));
        }

        public string bmweo(jmyxv other)
        {
            return FilterCompression(Negotiate(other.edjyj, edjyj));
        }

        private static string FilterCompression(string compression)
        {
            if (compression == "zlib" || compression == "zlib@openssh.com")
            {
                return compression;
            }
            return null;
        }

        public override void dexln(xizjd writer)
        {
            // The write order must match the parsing constructor field for field. The trailing
            // uint32 0 fills the reserved field.
            hcwdz.mkujh(writer, 20);
            hcwdz.bkawx(writer, cookie, true);
            hcwdz.gjqzv(writer, ifdbv);
            hcwdz.gjqzv(writer, wpcih);
            hcwdz.gjqzv(writer, ueorb);
            hcwdz.gjqzv(writer, ssroy);
            hcwdz.gjqzv(writer, vnwts);
            hcwdz.gjqzv(writer, tiyoz);
            hcwdz.gjqzv(writer, enivg);
            hcwdz.gjqzv(writer, edjyj);
            hcwdz.gjqzv(writer, languagesClientToServer);
            hcwdz.gjqzv(writer, languagesServerToClient);
            hcwdz.konvl(writer, firstKexPacketFollows);
            hcwdz.qfctk(writer, 0u);
        }

        public jmyxv(Rebex.Net.SshParameters parameters, string identification)
        {
            cookie = new byte[16];
            // The cookie is filled by nizzg.kckel. Parsing reads it back as exactly 16 bytes.
            nizzg.kckel(cookie, 0, cookie.Length);
            wpcih = parameters.redkc(Rebex.Net.SshHostKeyAlgorithm.Any, Rebex.Net.SshHostKeyAlgorithm.Any, 4096);
            ifdbv = parameters.koami();
            // Chained assignment stores the same array in both directions, so changing one list's
            // elements changes the other.
            ueorb = ssroy = parameters.sdcsr(identification);
            vnwts = tiyoz = parameters.ootxi(identification);
            enivg = edjyj = parameters.zmepv();
            languagesClientToServer = languagesServerToClient = new string[0];
        }

        public jmyxv(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 20)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            cookie = reader.agqlz(16);
            ifdbv = reader.auahf();
            wpcih = reader.auahf();
            ueorb = reader.auahf();
            ssroy = reader.auahf();
            vnwts = reader.auahf();
            tiyoz = reader.auahf();
            enivg = reader.auahf();
            edjyj = reader.auahf();
            languagesClientToServer = reader.auahf();
            languagesServerToClient = reader.auahf();
            firstKexPacketFollows = reader.alrgn();
            // The reserved uint32 is read only to consume it; its value is ignored.
            reader.ppyyy();
        }
    }

    /// <summary>
    /// Type 21 has no body beyond its type byte.
    /// </summary>
    internal class vfnbr : hcwdz
    {
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 21);
        }

        public vfnbr()
        {
        }

        public vfnbr(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 21)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
        }
    }

    /// <summary>
    /// Type 30 carrying one public value. ryciq lets ergcp resend the same value under type 32.
    /// </summary>
    internal class vjrin : hcwdz
    {
        private byte[] publicValue;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 30);
            hcwdz.bkawx(writer, publicValue, false);
        }

        protected byte[] ryciq()
        {
            return publicValue;
        }

        public vjrin(byte[] value)
        {
            publicValue = value;
        }
    }

    internal class ujheq : hcwdz
    {
        private byte[] hostKey;
        private byte[] publicValue;
        private byte[] signature;
        public byte[] lchvk()
        {
            return publicValue;
        }

        /// <summary>
        /// A 40-byte signature from an "ssh-dss" host key is rewrapped as an algorithm string
        /// followed by the signature bytes. Every other signature, including 40-byte ones for other
        /// key types, is returned unchanged. The host key's leading string is read only in the
        /// 40-byte case.
        /// </summary>
        public byte[] ubfgx()
        {
            if (signature.Length == 40)
            {
                ccpdi keyReader = new ccpdi(hostKey, 0, hostKey.Length, Rebex.EncodingTools.ASCII);
                string algorithm = keyReader.qhqri();
                if (algorithm == "ssh-dss")
                {
                    xizjd writer = new xizjd(Rebex.EncodingTools.ASCII);
                    hcwdz.xcqch(writer, algorithm);
                    hcwdz.bkawx(writer, signature, false);
                    return writer.ToArray();
                }
            }
            return signature;
        }

        public byte[] tqtiv()
        {
            return hostKey;
        }

        /// <summary>
        /// Subclasses pass the expected type. The body is read as host key, public value and
        /// signature, in that order.
        /// </summary>
        protected ujheq(byte[] data, int offset, int count, mcsuk expectedType, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != (byte)expectedType)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            hostKey = reader.cmwcw();
            publicValue = reader.cmwcw();
            signature = reader.cmwcw();
        }

        /// <summary>
        /// Defaults to type 31; xmbdj reuses the same layout for type 33.
        /// </summary>
        public ujheq(byte[] data, int offset, int count, System.Text.Encoding encoding) : this(data, offset, count, (mcsuk)31, encoding)
        {
        }
    }

    internal class ergcp : vjrin
    {
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 32);
            byte[] value = ryciq();
            hcwdz.bkawx(writer, value, false);
        }

        public ergcp(byte[] value) : base(value)
        {
        }
    }

    /// <summary>
    /// Type 34 with the minimum, preferred and maximum group sizes in bits, written as uint32
    /// values in that order. Negative ints would be written as large unsigned values by the casts.
    /// </summary>
    internal class jusec : hcwdz
    {
        private readonly int minimumBits;
        private readonly int preferredBits;
        private readonly int maximumBits;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 34);
            hcwdz.qfctk(writer, (uint)minimumBits);
            hcwdz.qfctk(writer, (uint)preferredBits);
            hcwdz.qfctk(writer, (uint)maximumBits);
        }

        public jusec(int minimum, int preferred, int maximum)
        {
            minimumBits = minimum;
            preferredBits = preferred;
            maximumBits = maximum;
        }
    }

    /// <summary>
    /// Also uses type 30, like vjrin and ywhje, but its body is a single uint32 bit count. The type
    /// byte alone does not tell these apart.
    /// </summary>
    internal class axgil : hcwdz
    {
        private readonly int groupBits;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 30);
            hcwdz.qfctk(writer, (uint)groupBits);
        }

        public axgil(int bits)
        {
            groupBits = bits;
        }
    }

    /// <summary>
    /// Type 31 parsed as prime, then generator, both returned as raw byte arrays.
    /// </summary>
    internal class tpajs : hcwdz
    {
        private readonly byte[] prime;
        private readonly byte[] generator;
        public byte[] dwjlj()
        {
            return prime;
        }

        public byte[] cenxq()
        {
            return generator;
        }

        public tpajs(byte[] data, int offset, int count, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != 31)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            prime = reader.cmwcw();
            generator = reader.cmwcw();
        }
    }

    internal class xmbdj : ujheq
    {
        public xmbdj(byte[] data, int offset, int count, System.Text.Encoding encoding) : base(data, offset, count, (mcsuk)33, encoding)
        {
        }
    }

    /// <summary>
    /// Has the same wire layout as vjrin (type 30 plus one value); sadum exposes that value to
    /// subclasses.
    /// </summary>
    internal class ywhje : hcwdz
    {
        private byte[] publicValue;
        public override void dexln(xizjd writer)
        {
            hcwdz.mkujh(writer, 30);
            hcwdz.bkawx(writer, publicValue, false);
        }

        protected byte[] sadum()
        {
            return publicValue;
        }

        public ywhje(byte[] value)
        {
            publicValue = value;
        }
    }

    /// <summary>
    /// Parses like ujheq with the same field order and default type 31, but rsfej returns the
    /// signature exactly as received, with no DSS rewrapping.
    /// </summary>
    internal class jbpxh : hcwdz
    {
        private byte[] hostKey;
        private byte[] publicValue;
        private byte[] signature;
        public byte[] gsfho()
        {
            return publicValue;
        }

        public byte[] rsfej()
        {
            return signature;
        }

        public byte[] jwlhb()
        {
            return hostKey;
        }

        protected jbpxh(byte[] data, int offset, int count, mcsuk expectedType, System.Text.Encoding encoding)
        {
            ccpdi reader = new ccpdi(data, offset, count, encoding);
            byte messageType = reader.iqfec();
            if (messageType != (byte)expectedType)
            {
                throw new Rebex.Net.SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", messageType));
            }
            hostKey = reader.cmwcw();
            publicValue = reader.cmwcw();
            signature = reader.cmwcw();
        }

        public jbpxh(byte[] data, int offset, int count, System.Text.Encoding encoding) : this(data, offset, count, (mcsuk)31, encoding)
        {
        }
    }

}
