/*
 * Maps several ASN.1 SEQUENCE structures onto objects that Asn1Decoder fills and Asn1Writer emits:
 * a digest with its algorithm, DSA domain parameters, PBES2 parameters and an RSA private key. A
 * detector class looks only at the top-level element tags of a key blob. Each class implements
 * IAsn1Object. Initialize rejects anything but a constructed SEQUENCE, GetChild returns by
 * position the object that should receive each element, and Finish throws CryptographicException
 * when required elements never arrived. Parsed values reach callers as .NET DSAParameters or
 * RSAParameters, and values the input lacks, such as DSA J and the RSA CRT exponents, are computed
 * with BigInteger.
 */
using Rebex.Internal;

namespace Asn1Internal {
    /// <summary>
    /// Holds a digest value together with the identifier of the algorithm that produced it, as a
    /// two-element SEQUENCE.
    /// </summary>
    internal class DigestInfo : IAsn1Object {

        private Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier digestAlgorithm;
        private Asn1OctetString digest;

        public DigestInfo() {
        }

        public DigestInfo(Rebex.Security.Cryptography.ObjectIdentifier algorithmOid, byte[] digestValue) {
            // The algorithm identifier always carries an encoded ASN.1 NULL as its parameters, so
            // objects built here never have absent parameters.
            this.digestAlgorithm = new Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier(algorithmOid, new Asn1Null().GetEncoded());
            this.digest = new Asn1OctetString(digestValue, false);
        }

        public Rebex.Security.Cryptography.ObjectIdentifier AlgorithmOid {
            get {
                return this.digestAlgorithm.Oid;
            }
        }

        public byte[] Digest {
            get {
                return this.digest.Value;
            }
        }

        void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int length) {
            Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
        }

        /// <summary>
        /// Decoding fills fresh objects for the first two elements. Any later element gets null,
        /// which gives it no receiving object.
        /// </summary>
        IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index) {
            switch (index) {
                case 0:
                    this.digestAlgorithm = new Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier();
                    return this.digestAlgorithm;
                case 1:
                    this.digest = new Asn1OctetString();
                    return this.digest;
                default:
                    return null;
            }
        }

        void IAsn1Object.AppendData(byte[] buffer, int offset, int count) {
        }

        /// <summary>
        /// Both fields stay null when their elements never came, for example with an empty
        /// SEQUENCE, so a truncated DigestInfo fails here rather than at AppendData.
        /// </summary>
        void IAsn1Object.Finish() {
            if (this.digestAlgorithm == null) {
                throw new System.Security.Cryptography.CryptographicException(
                "Digest algorithm not found in DigestInfo.");
            }

            if (this.digest == null) {
                throw new System.Security.Cryptography.CryptographicException(
                "Digest not found in DigestInfo.");
            }

        }

        /// <summary>
        /// Element order must match GetChild, with the algorithm first and the digest second, so
        /// that an encoded value decodes back into the same fields.
        /// </summary>
        public void Encode(Asn1Writer writer) {
            writer.WriteSequence(new IAsn1Object[]{this.digestAlgorithm, this.digest});
        }
    }    
    /// <summary>
    /// DSA domain parameters p, q and g decoded from a SEQUENCE of three INTEGERs.
    /// </summary>
    internal class DssParameters : IAsn1Object {
        internal DssParameters() {
            
        }
        /// <summary>
        /// Becomes true only when the decoder reaches the third element (g), so a SEQUENCE with
        /// fewer than three elements is rejected in Finish.
        /// </summary>
        private bool complete;

        private readonly Asn1Integer p = new Asn1Integer();

        private readonly Asn1Integer q = new Asn1Integer();

        private readonly Asn1Integer g = new Asn1Integer();

        internal DssParameters(Asn1Integer p, Asn1Integer q, Asn1Integer g) {
            this.p = p;
            this.q = q;
            this.g = g;
        }

        /// <summary>
        /// Leading zero bytes, such as the sign byte of a positive DER INTEGER, are stripped
        /// because DSAParameters takes plain unsigned big-endian values.
        /// </summary>
        public System.Security.Cryptography.DSAParameters GetParameters() {
            return new System.Security.Cryptography.DSAParameters{P = Asn1Integer.TrimLeadingZeros(this.p.Value), Q = Asn1Integer.TrimLeadingZeros(this.q.Value), G = Asn1Integer.TrimLeadingZeros(this.g.Value)};
        }

        void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int length) {
            Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
        }

        /// <summary>
        /// The preallocated integers are returned directly, so decoding writes into the same
        /// instances that GetParameters reads. Extra elements after g are ignored.
        /// </summary>
        IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index) {
            switch (index) {
                case 0:
                    return this.p;
                case 1:
                    return this.q;
                case 2:
                    this.complete = true;
                    return this.g;
                default:
                    return null;
            }
        }

        void IAsn1Object.AppendData(byte[] buffer, int offset, int count) {
        }

        /// <summary>
        /// An empty SEQUENCE or one holding only p and q never sets complete and ends up here.
        /// </summary>
        void IAsn1Object.Finish() {
            if (!this.complete) {
                throw new System.Security.Cryptography.CryptographicException(
                "Invalid DssParms.");
            }
        }

        public void Encode(Asn1Writer writer) {
            writer.WriteSequence(new IAsn1Object[]{this.p, this.q, this.g});
        }

        /// <summary>
        /// Decodes the parameters and then derives J, the cofactor, which the encoded structure
        /// does not carry.
        /// </summary>
        internal static System.Security.Cryptography.DSAParameters Parse(byte[] data) {
            DssParameters parms = new DssParameters();
            Asn1Decoder.Decode(parms, data);
            System.Security.Cryptography.DSAParameters result = parms.GetParameters();
            BigInteger primeP = BigInteger.FromUnsignedBytes(result.P);
            BigInteger primeQ = BigInteger.FromUnsignedBytes(result.Q);
            // Integer division gives J = (p - 1) / q. With p = 23 and q = 11, J = 22 / 11 = 2. P
            // and Q must already be unsigned here, which GetParameters ensures.
            BigInteger factor = (primeP - (BigInteger) 1) / primeQ;
            result.J = factor.ToByteArray(false);
            return result;
        }
    }    
    /// <summary>
    /// Guesses a private key container format from the tags and number of top-level elements alone,
    /// without decoding any element contents.
    /// </summary>
    internal class PrivateKeyFormatDetector : IAsn1Object {
        /// <summary>
        /// Returns false when the shape matches no known layout, and format, algorithm and label
        /// still receive their defaults in that case. Only a raw key sets label, to an empty
        /// string. Every other result leaves it null.
        /// </summary>
        public static bool Detect(byte[] data, int length, out Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.KeyFormat format, out Rebex.Security.Certificates.KeyAlgorithm algorithm, out string label) {
            PrivateKeyFormatDetector detector = new PrivateKeyFormatDetector();
            // The decoder only fills tags and count here, because GetChild returns null for every
            // element.
            Asn1Decoder.DecodeRange(detector, data, 0, length);
            label = null;
            algorithm = Rebex.Security.Certificates.KeyAlgorithm.Unsupported;
            format = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.KeyFormat.PublicKey;
            // A first element that is not an INTEGER means a leading AlgorithmIdentifier SEQUENCE,
            // so exactly two elements are expected.
            if (detector.tags[0] != Asn1Tag.Integer) {
                if (detector.count == 2) {
                    // Algorithm followed by an OCTET STRING is the encrypted private key layout.
                    // The key algorithm stays Unsupported because it sits inside the encrypted
                    // data.
                    if (detector.tags[1] == Asn1Tag.OctetString) {
                        format = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.KeyFormat.EncryptedPrivateKey;
                        algorithm = Rebex.Security.Certificates.KeyAlgorithm.Unsupported;
                        return true;
                    }

                    // Algorithm followed by a BIT STRING is a public key layout.
                    if (detector.tags[1] == Asn1Tag.BitString) {
                        format = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.KeyFormat.PublicKey;
                        algorithm = Rebex.Security.Certificates.KeyAlgorithm.Unsupported;
                        return true;
                    }
                }
            } else {
                // A leading INTEGER is a version number. After it, the second tag tells a raw key,
                // which has more INTEGERs, from a wrapped key, which has an algorithm SEQUENCE.
                if (detector.count >= 3) {
                    if (detector.tags[1] == Asn1Tag.Integer) {
                        // A raw key has only INTEGERs in its first three places, so any other
                        // third tag is rejected outright.
                        if (detector.tags[2] != Asn1Tag.Integer) {
                            return false;
                        }

                        label = "";
                        format = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.KeyFormat.RawPrivateKey;
                        // Six elements match a raw DSA key: version, p, q, g, y and x.
                        if (detector.count == 6) {
                            algorithm = Rebex.Security.Certificates.KeyAlgorithm.DSA;
                            return true;
                        }

                        // Nine elements match an RSA key with version through coefficient, and
                        // more elements allow the optional trailing element. A count of 3 to 5, 7
                        // or 8 falls through and returns false.
                        if (detector.count >= 9) {
                            algorithm = Rebex.Security.Certificates.KeyAlgorithm.RSA;
                            return true;
                        }
                    }
                    else {
                        // Version, algorithm and an OCTET STRING holding the key is the
                        // unencrypted wrapped private key layout. The algorithm has to be read
                        // later from the algorithm element.
                        if (detector.tags[2] == Asn1Tag.OctetString) {
                            format = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.KeyFormat.PrivateKey;
                            algorithm = Rebex.Security.Certificates.KeyAlgorithm.Unsupported;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only the first four tags are kept, because the checks above never look past the third
        /// one.
        /// </summary>
        private Asn1Tag[] tags = new Asn1Tag[4];

        /// <summary>
        /// Total number of top-level elements seen, including those past the fourth whose tags are
        /// not stored.
        /// </summary>
        private int count;

        public PrivateKeyFormatDetector() {
        }

        void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int length) {
            Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
        }

        IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index) {
            // Count is set from the index rather than incremented, so it ends as the highest index
            // plus one.
            this.count = index + 1;
            if (index < 4) {
                this.tags[index] = tag;
            }

            // Returning null means no element is decoded into an object. Only its tag was needed.
            return null;
        }

        void IAsn1Object.AppendData(byte[] buffer, int offset, int count) {
        }

        void IAsn1Object.Finish() {
        }

        public void Encode(Asn1Writer writer) {
        }        
    }    
    /// <summary>
    /// Holds the two algorithm identifiers of PBES2 parameters, the key derivation function first
    /// and the encryption scheme second.
    /// </summary>
    internal class Pbes2Parameters : IAsn1Object {
        private Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier keyDerivationAlgorithm;

        private Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier encryptionAlgorithm;

        public Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier KeyDerivationAlgorithm {
            get {
                return this.keyDerivationAlgorithm;
            }
        }

        public Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier EncryptionAlgorithm {
            get {
                return this.encryptionAlgorithm;
            }
        }

        public Pbes2Parameters() {
        }

        public Pbes2Parameters(Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier keyDerivationAlgorithm, Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier encryptionAlgorithm) {
            this.keyDerivationAlgorithm = keyDerivationAlgorithm;
            this.encryptionAlgorithm = encryptionAlgorithm;
        }

        void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int length) {
            Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
        }

        /// <summary>
        /// Each AlgorithmIdentifier is created only when its element arrives, so a missing element
        /// leaves the field null for Finish to report.
        /// </summary>
        IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index) {
            switch (index) {
                case 0:
                    this.keyDerivationAlgorithm = new Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier();
                    return this.keyDerivationAlgorithm;
                case 1:
                    this.encryptionAlgorithm = new Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier();
                    return this.encryptionAlgorithm;
                default:
                    return null;
            }
        }

        void IAsn1Object.AppendData(byte[] buffer, int offset, int count) {
        }

        void IAsn1Object.Finish() {
            if (this.keyDerivationAlgorithm == null) {
                throw new System.Security.Cryptography.CryptographicException(
                "Key derivation algorithm not found in PBES2Parameters.");
            }

            if (this.encryptionAlgorithm == null) {
                throw new System.Security.Cryptography.CryptographicException(
                "Key encryption algorithm not found in PBES2Parameters.");
            }

        }

        /// <summary>
        /// Implemented only explicitly, so encoding goes through the IAsn1Object interface. If
        /// either field is null the SEQUENCE gets a null member.
        /// </summary>
        void IAsn1Object.Encode(Asn1Writer writer) {
            writer.WriteSequence(new IAsn1Object[]{this.keyDerivationAlgorithm, this.encryptionAlgorithm});
        }
    }    
    /// <summary>
    /// RSA private key as a SEQUENCE of version, modulus, public and private exponents, two primes,
    /// two CRT exponents, coefficient and optional other prime information.
    /// </summary>
    internal class RsaPrivateKey : IAsn1Object {
        private readonly Asn1Integer version;

        private readonly Asn1Integer modulus;

        private readonly Asn1Integer publicExponent;

        private readonly Asn1Integer privateExponent;

        private readonly Asn1Integer prime1;

        private readonly Asn1Integer prime2;

        private readonly Asn1Integer exponent1;

        private readonly Asn1Integer exponent2;

        private readonly Asn1Integer coefficient;

        /// <summary>
        /// Any tenth element is captured whole as Asn1Any, without being interpreted, so that
        /// Encode can write it back.
        /// </summary>
        private Asn1Any otherPrimeInfos;

        /// <summary>
        /// Set when the coefficient, the ninth element, is requested, so Finish demands at least
        /// nine elements.
        /// </summary>
        private bool complete;

        public RsaPrivateKey() {
            this.version = new Asn1Integer();
            this.modulus = new Asn1Integer();
            this.publicExponent = new Asn1Integer();
            this.privateExponent = new Asn1Integer();
            this.prime1 = new Asn1Integer();
            this.prime2 = new Asn1Integer();
            this.exponent1 = new Asn1Integer();
            this.exponent2 = new Asn1Integer();
            this.coefficient = new Asn1Integer();
        }

        /// <summary>
        /// Builds the structure from .NET parameters with version 0. Values are treated as unsigned
        /// big-endian.
        /// </summary>
        public RsaPrivateKey(System.Security.Cryptography.RSAParameters parameters) {
            this.version = new Asn1Integer(0);
            this.modulus = new Asn1Integer(parameters.Modulus, false);
            this.publicExponent = new Asn1Integer(parameters.Exponent, false);
            this.privateExponent = new Asn1Integer(parameters.D, false);
            this.prime1 = new Asn1Integer(parameters.P, false);
            this.prime2 = new Asn1Integer(parameters.Q, false);
            // When either CRT exponent is absent, both are recomputed from D, P and Q, so a lone
            // supplied DP or DQ is ignored.
            if (parameters.DP == null || parameters.DQ == null) {
                BigInteger p1 = BigInteger.FromUnsignedBytes(parameters.P) - (BigInteger) 1;
                BigInteger q1 = BigInteger.FromUnsignedBytes(parameters.Q) - (BigInteger) 1;
                BigInteger d = BigInteger.FromUnsignedBytes(parameters.D);
                // dp = d mod (p - 1) and dq = d mod (q - 1). With p = 61, q = 53 and d = 2753: dp
                // = 2753 mod 60 = 53 and dq = 2753 mod 52 = 49.
                BigInteger dp = d.Mod(p1);
                BigInteger dq = d.Mod(q1);
                this.exponent1 = new Asn1Integer(dp.ToByteArray(false), false);
                this.exponent2 = new Asn1Integer(dq.ToByteArray(false), false);
            } else {
                this.exponent1 = new Asn1Integer(parameters.DP, false);
                this.exponent2 = new Asn1Integer(parameters.DQ, false);
            }

            this.coefficient = new Asn1Integer(parameters.InverseQ, false);
        }

        /// <summary>
        /// Builds the key from SSH-style length-prefixed blocks, with public fields read from one
        /// reader and private fields from the other.
        /// </summary>
        internal RsaPrivateKey(System.IO.BinaryReader publicReader, System.IO.BinaryReader privateReader) {
            byte[] keyType = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.ReadBlock(publicReader);
            // The type block must be exactly the seven ASCII characters "ssh-rsa", or nothing
            // further is read.
            if (keyType.Length != 7 || Rebex.EncodingTools.ASCII.GetString(keyType, 0, keyType.Length) != "ssh-rsa") {
                throw new System.Security.Cryptography.CryptographicException(
                "Invalid RSA private key.");
            }

            // The public blob stores the exponent before the modulus, so e is read first and n
            // second.
            byte[] e = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.ReadBlock(publicReader);
            byte[] n = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.ReadBlock(publicReader);
            // The private reader must supply d, p, q and iqmp in that order. iqmp becomes the
            // coefficient as given.
            byte[] d = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.ReadBlock(privateReader);
            byte[] p = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.ReadBlock(privateReader);
            byte[] q = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.ReadBlock(privateReader);
            byte[] iqmp = Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo.ReadBlock(privateReader);
            this.version = new Asn1Integer(0);
            this.modulus = new Asn1Integer(n, false);
            this.publicExponent = new Asn1Integer(e, false);
            this.privateExponent = new Asn1Integer(d, false);
            this.prime1 = new Asn1Integer(p, false);
            this.prime2 = new Asn1Integer(q, false);
            this.coefficient = new Asn1Integer(iqmp, false);
            // This format carries no CRT exponents, so they are always derived as d mod (p - 1)
            // and d mod (q - 1).
            BigInteger p1 = BigInteger.FromUnsignedBytes(p) - (BigInteger) 1;
            BigInteger q1 = BigInteger.FromUnsignedBytes(q) - (BigInteger) 1;
            BigInteger exponent = BigInteger.FromUnsignedBytes(d);
            BigInteger dp = exponent.Mod(p1);
            BigInteger dq = exponent.Mod(q1);
            this.exponent1 = new Asn1Integer(dp.ToByteArray(false), false);
            this.exponent2 = new Asn1Integer(dq.ToByteArray(false), false);
        }

        /// <summary>
        /// Produces RSAParameters with byte lengths sized from the modulus, because .NET RSA
        /// imports expect D to match the modulus length and the CRT values to be half of it.
        /// </summary>
        public System.Security.Cryptography.RSAParameters GetParameters() {
            System.Security.Cryptography.RSAParameters result;
            result = default(System.Security.Cryptography.RSAParameters);
            result.Modulus = Asn1Integer.TrimLeadingZeros(this.modulus.Value);
            // The trimmed modulus length sets every other size. A 2048-bit modulus gives 256
            // bytes.
            int size = result.Modulus.Length;
            result.Exponent = Asn1Integer.TrimLeadingZeros(this.publicExponent.Value);
            // D is fitted with the modulus length as its target and one byte more as its upper
            // bound.
            result.D = Asn1Integer.FitToLength(this.privateExponent.Value, size, size + 1);
            // Integer halving gives the size for P, Q, DP, DQ and InverseQ. A 256-byte modulus
            // gives 128, and an odd 257 also gives 128.
            size /= 2;
            result.P = Asn1Integer.FitToLength(this.prime1.Value, size, size + 1);
            result.Q = Asn1Integer.FitToLength(this.prime2.Value, size, size + 1);
            result.DP = Asn1Integer.FitToLength(this.exponent1.Value, size, size + 1);
            result.DQ = Asn1Integer.FitToLength(this.exponent2.Value, size, size + 1);
            result.InverseQ = Asn1Integer.FitToLength(this.coefficient.Value, size, size + 1);
            return result;
        }

        void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int length) {
            Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
        }

        /// <summary>
        /// Fields are returned in order so the decoder writes straight into the readonly integers
        /// created by the parameterless constructor.
        /// </summary>
        IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index) {
            switch (index) {
                case 0:
                    return this.version;
                case 1:
                    return this.modulus;
                case 2:
                    return this.publicExponent;
                case 3:
                    return this.privateExponent;
                case 4:
                    return this.prime1;
                case 5:
                    return this.prime2;
                case 6:
                    return this.exponent1;
                case 7:
                    return this.exponent2;
                case 8:
                    this.complete = true;
                    return this.coefficient;
                // Only the first element after the coefficient is kept. Anything beyond index 9
                // gets null.
                case 9:
                    this.otherPrimeInfos = new Asn1Any();
                    return this.otherPrimeInfos;
                default:
                    return null;
            }
        }

        void IAsn1Object.AppendData(byte[] buffer, int offset, int count) {
        }

        /// <summary>
        /// Fewer than nine elements leave complete false, so keys missing CRT values or the
        /// coefficient are rejected here.
        /// </summary>
        void IAsn1Object.Finish() {
            if (!this.complete) {
                throw new System.Security.Cryptography.CryptographicException(
                "Invalid RsaPrivateKey.");
            }
        }

        /// <summary>
        /// The optional trailing element is written only when decoding captured it, so keys built
        /// from parameters or SSH blocks always encode nine elements.
        /// </summary>
        public void Encode(Asn1Writer writer) {
            if (this.otherPrimeInfos == null) {
                writer.WriteSequence(new IAsn1Object[]{this.version, this.modulus, this.publicExponent, this.privateExponent, this.prime1, this.prime2, this.exponent1, this.exponent2, this.coefficient});
            } else {
                writer.WriteSequence(new IAsn1Object[]{this.version, this.modulus, this.publicExponent, this.privateExponent, this.prime1, this.prime2, this.exponent1, this.exponent2, this.coefficient, this.otherPrimeInfos});
            }
        }
    }
}
