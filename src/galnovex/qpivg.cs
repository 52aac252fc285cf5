/*
 * Holds an Ed25519 key in which either the private or the public half may be missing, and signs or
 * verifies byte arrays with SHA-512 through the interface methods. Derived data is built lazily
 * and cached. EnsurePrivateKey hashes and clamps the secret into a scalar and public point,
 * EnsurePublicKey decodes the public key bytes, and each runs CheckKeyPair once both halves exist.
 * All curve math goes through AddPoints, DoublePoint and MultiplyPoint in extended coordinates,
 * with field values reduced modulo FieldPrime and scalars modulo GroupOrder. The static iatzp
 * hands out a Factory that builds these keys from key infos or from fresh bytes. The static X25519
 * is the key agreement function of RFC 7748 on the same field (Montgomery ladder).
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;
using System.Security.Cryptography;

namespace galnovex
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal class qpivg : sippy, sfjee, yrpfy
    {
        /// <summary>
        /// Value of `b` in Ed25519.
        /// </summary>
        private const int KeySizeBits = 256;

        /// <summary>
        /// Static fields initialize in textual order, so FieldPrime must stay above every field
        /// whose initializer calls Mod, Inverse or RecoverX; moved lower, those calls would see it
        /// unset.
        /// </summary>
        private static readonly baqwu FieldPrime = baqwu.rqnob.umons((baqwu)255) - 19U;
        /// <summary>
        /// CurveD is -121665 divided by 121666 in the field, the division done by multiplying with
        /// the Fermat inverse from Inverse.
        /// </summary>
        private static readonly baqwu CurveD = Mod(-121665 * Inverse(121666));

        /// <summary>
        /// Value of `(486662 - 2) / 4`, the Montgomery curve constant of the RFC 7748 ladder.
        /// </summary>
        private static readonly baqwu A24 = 121665;

        /// <summary>
        /// Value of `2^252 + 27742317777372353535851937790883648493`.
        /// </summary>
        private static readonly baqwu GroupOrder = baqwu.rqnob.umons((baqwu)252) + mvden.sytig("27742317777372353535851937790883648493");

        /// <summary>
        /// Value of `2^((p-1) / 4) mod p`.
        /// </summary>
        private static readonly baqwu SqrtMinusOne = baqwu.rqnob.evprx((FieldPrime - 1) / 4, FieldPrime);

        /// <summary>
        /// Value of `4 * 5^(-1) mod p`
        /// </summary>
        private static readonly baqwu BaseY = Mod(4 * Inverse(5));

        /// <summary>
        /// Value of `+/-sqrt((y^2 - 1) * (d*y^2 + 1)^(-1) mod p)` (the sign is specified separately).
        /// </summary>
        private static readonly baqwu BaseX = RecoverX(BaseY, false);

        /// <summary>
        /// Base point in extended coordinates with Z = 1 and T = x*y, the same form TryDecodePoint
        /// builds from affine values.
        /// </summary>
        private static readonly EdPoint BasePoint = new EdPoint(BaseX, BaseY, 1U, Mod(BaseX * BaseY));
        /// <summary>
        /// Raw 32-byte secret exactly as passed in, or null for a verify-only key.
        /// </summary>
        private readonly byte[] privateKey;
        /// <summary>
        /// Encoded 32-byte public key, filled on first access to juaxd when only the private key
        /// was given.
        /// </summary>
        private byte[] publicKey;
        /// <summary>
        /// Null until EnsurePrivateKey derives the scalar, hash, point and encoding from
        /// privateKey.
        /// </summary>
        private PrivateKeyData privateKeyData;
        /// <summary>
        /// Null until EnsurePublicKey decodes publicKey or juaxd fills it from the private point.
        /// </summary>
        private PublicKeyData publicKeyData;

        /// <summary>
        /// Creates new Ed25519 key.
        /// </summary>
        /// <param name="privateKey">Private key or <c>null</c> if not available.</param>
        /// <param name="publicKey">Public key or <c>null</c> if not available.</param>
        public qpivg(byte[] privateKey, byte[] publicKey)
        {
            // Lengths are checked here, but whether the two halves belong together is only checked
            // later, by CheckKeyPair, once both have been decoded.
            if(privateKey == null && publicKey == null)
            {
                throw new ArgumentException("At least one key has to be specified.");
            }

            if(privateKey != null && privateKey.Length != 32)
            {
                throw new ArgumentException("Private key has invalid length.");
            }
            
            if(publicKey != null && publicKey.Length != 32)
            {
                throw new ArgumentException("Public key has invalid length.");
            }

            this.privateKey = privateKey;
            this.publicKey = publicKey;
        }

        internal byte[] juaxd
        {
            get
            {
                if(publicKey == null)
                {
                    publicKey = ComputePublicKey();

                    // ComputePublicKey has just run EnsurePrivateKey, so privateKeyData is set;
                    // storing its point here makes EnsurePublicKey return early instead of
                    // decoding a key that was derived locally.
                    publicKeyData = new PublicKeyData(privateKeyData.Point);
                }

                return publicKey;
            }
        }

        #region IX509Key interface

        string sippy.gjjkq
        {
            get { return "ed25519-sha512"; }
        }

        AsymmetricKeyAlgorithmId sippy.rttby
        {
            get { return AsymmetricKeyAlgorithmId.EdDsa; }
        }

        int sippy.KeySize
        {
            get { return KeySizeBits; }
        }

        #endregion

        CspParameters sfjee.sptol()
        {
            return null;
        }

        PublicKeyInfo sfjee.bogqm()
        {
            // Reading juaxd derives the public key first when only the private key is held.
            return new PublicKeyInfo(AlgorithmIdentifier.nhcjz((ObjectIdentifier)"1.3.101.112", (ObjectIdentifier)"1.3.101.112"), juaxd);
        }

        PrivateKeyInfo sfjee.keyow(bool flag)
        {
            if(privateKey == null)
            {
                throw new CryptographicException("Private key is not available.");
            }

            // The private key info carries the raw secret together with the public key, which
            // juaxd derives when needed.
            return new PrivateKeyInfo(AlgorithmIdentifier.nhcjz((ObjectIdentifier)"1.3.101.112", (ObjectIdentifier)"1.3.101.112"), aqjgp.peyth(privateKey, juaxd), juaxd, AsymmetricKeyAlgorithmId.EdDsa);
        }

        #region ISigningAlgorithm interface

        byte[] yrpfy.tnufu(byte[] data, HashingAlgorithmId hashId)
        {
            if(hashId != HashingAlgorithmId.SHA512)
            {
                throw new CryptographicException("Only SHA-512 is supported.");
            }

            // Throws for a public-only key; otherwise fills privateKeyData, which supplies the
            // hash, scalar and encoded public key below.
            EnsurePrivateKey();

            /*
                1. Hash the 32-byte private key using SHA-512, storing the digest in a 64-octet large buffer, denoted h.
                Only the lower 32 bytes are used for generating the public key.
            */
            byte[] k = privateKeyData.Hash;

            /*
                2. Clamp the first 32 bytes of h the same way as done in key generation (See Section 5.1.5 of the specification for Ed25519).
             */
            baqwu a = privateKeyData.Scalar;

            var H = privateKeyData.Encoded;

            var data_1 = new byte[32 + data.Length];
            // The nonce input is the upper 32 bytes of the key hash followed by the message, so
            // the same key and message always produce the same r and the same signature.
            Buffer.BlockCopy(k, 32, data_1, 0, 32);
            Buffer.BlockCopy(data, 0, data_1, 32, data.Length);

            var r = HashToScalar(data_1);

            var R = MultiplyPoint(r, BasePoint);

            var rx = EncodePoint(R);
            // Layout is R (32 bytes), public key (32 bytes), then the message; the fixed offsets
            // 32 and 64 rely on EncodePoint always returning 32 bytes.
            var data_2 = new byte[rx.Length + H.Length + data.Length];
            rx.CopyTo(data_2, 0);
            H.CopyTo(data_2, 32);
            Buffer.BlockCopy(data, 0, data_2, 64, data.Length);

            var k_1 = HashToScalar(data_2);

            // S = (r + k * a) mod GroupOrder, so it always lies below GroupOrder.
            var S = (r + k_1 * a).tykui(GroupOrder);

            var sign = new byte[64];
            rx.CopyTo(sign, 0);
            // The signature is R in bytes 0 to 31 and S in bytes 32 to 63; wotqy writes S's bytes
            // in reverse of xcdst's order, and the array starts zero-filled.
            S.wotqy(sign, 32);

            return sign;
        }

        /// <summary>
        /// Verifies by checking S * B == R + k * A, where k is the SHA-512 of R, the public key and
        /// the message, reduced modulo GroupOrder.
        /// </summary>
        bool yrpfy.kshfr(byte[] data, HashingAlgorithmId hashId, byte[] sign)
        {
            if(hashId != HashingAlgorithmId.SHA512)
            {
                throw new CryptographicException("Only SHA-512 is supported.");
            }

            // A signature of the wrong length yields false, whereas an unsupported hash id throws.
            if(sign.Length != 64)
            {
                return false;
            }

            // Q is the encoded public key that goes into the hash, and s is its decoded point;
            // fetching s can throw if the key is undecodable or does not match the private key.
            var Q = juaxd;
            var s = GetPublicPoint();

            EdPoint R;
            var valid = TryDecodePoint(sign, 0, out R);

            var S = ToNumber(sign, 32, 32);

            // An undecodable R or an S at or above GroupOrder is rejected, so each accepted S has
            // only one encoding.
            if(!valid || S < 0 || S >= GroupOrder)
            {
                return false;
            }

            var data_1 = new byte[64 + data.Length];
            Buffer.BlockCopy(sign, 0, data_1, 0, 32);
            Buffer.BlockCopy(Q, 0, data_1, 32, 32);
            Buffer.BlockCopy(data, 0, data_1, 64, data.Length);

            var k = HashToScalar(data_1);

            var S_point = MultiplyPoint(S, BasePoint);
            var k_point = MultiplyPoint(k, s);

            var sum = AddPoints(R, k_point);

            // EdPoint.Equals compares the projective forms by cross-multiplying, so neither side
            // has to be converted to affine coordinates.
            return S_point.Equals(sum);
        }

        #endregion

        private EdPoint GetPublicPoint()
        {
            EnsurePublicKey();
            return publicKeyData.Point;
        }

        #region Private functions

        /// <summary>
        /// Reading juaxd first matters: for a private-only key it derives the public key and fills
        /// publicKeyData, so the early return fires and no decoding happens.
        /// </summary>
        private void EnsurePublicKey()
        {
            var keyBytes = juaxd;

            if(publicKeyData != null)
            {
                return;
            }
            
            if(TryDecodePoint(keyBytes, 0, out var A))
            {
                publicKeyData = new PublicKeyData(A);
            }
            else
            {
                // A supplied public key that is not a valid curve point fails here, on first use
                // rather than in the constructor.
                throw new CryptographicException("Public key is invalid.");
            }

            CheckKeyPair();
        }

        private byte[] ComputePublicKey()
        {
            EnsurePrivateKey();
            return privateKeyData.Encoded;
        }

        /// <summary>
        /// Runs the full derivation only once, because privateKeyData caches the result.
        /// </summary>
        private void EnsurePrivateKey()
        {
            if(privateKeyData != null)
            {
                return;
            }

            if(privateKey == null)
            {
                throw new CryptographicException("Private key is required.");
            }

            // The 64-byte SHA-512 of the secret gives both the clamped scalar (lower half) and the
            // nonce prefix used in signing (upper half).
            var zk = new HashedKey(privateKey);

            var a = GetScalar(zk);

            var aB = MultiplyPoint(a, BasePoint);
            var aC = EncodePoint(aB);
            
            privateKeyData = new PrivateKeyData(a, zk.Hash, aB, aC);
            
            CheckKeyPair();
        }

        /// <summary>
        /// Does nothing until both halves are known, then throws on mismatch; a public key derived
        /// through juaxd always passes because it shares the private point.
        /// </summary>
        private void CheckKeyPair()
        {
            if(privateKeyData == null || publicKeyData == null)
            {
                return;
            }

            // Check that public key corresponds to the private key.
            if(publicKeyData.Point.Equals(privateKeyData.Point))
            {
                return;
            }

            throw new CryptographicException("Public key does not correspond to the private key.");
        }

        private static baqwu Mod(baqwu value)
        {
            return value.tykui(FieldPrime);
        }

        private static baqwu Inverse(baqwu value)
        {
            // Fermat inverse: value^(p-2) mod p, which relies on FieldPrime being prime.
            return value.evprx(FieldPrime - 2, FieldPrime);
        }

        private static byte[] Sha512(byte[] data)
        {
            return Sha512(data, 0, data.Length);
        }

        private static byte[] Sha512(byte[] data, int offset, int len)
        {
            return HashingAlgorithm.ComputeHash(HashingAlgorithmId.SHA512, data, offset, len);
        }

        private static baqwu ToNumber(byte[] data)
        {
            return ToNumber(data, 0, data.Length, null);
        }

        private static baqwu ToNumber(byte[] data, int index, int len)
        {
            return ToNumber(data, index, len, null);
        }

        private static baqwu ToNumber(byte[] data, int index, int len, Action<byte[]> postFn)
        {
            var data_1 = data;

            // The callback edits a copy of the slice, so clearing flag bits or clamping never
            // changes the caller's array; index is reset because the copy starts at 0.
            if(postFn != null)
            {
                data_1 = new byte[len];
                Buffer.BlockCopy(data, index, data_1, 0, len);
                index = 0;
                postFn(data_1);
            }

            return baqwu.hzhbc(data_1, index, len, 1);
        }

        /// <summary>
        /// The 64-byte SHA-512 digest is read as one number and then reduced modulo GroupOrder.
        /// </summary>
        private static baqwu HashToScalar(byte[] data)
        {
            var u = Sha512(data);
            var u_1 = ToNumber(u);

            return u_1.tykui(GroupOrder);
        }

        /// <summary>
        /// Extended-coordinate addition that uses both inputs' T values, so every point passed in
        /// must keep T consistent with X * Y / Z. The four outputs are left unreduced; later Mod
        /// calls, EncodePoint and Equals reduce them.
        /// </summary>
        private static EdPoint AddPoints(EdPoint first, EdPoint second)
        {
            var x_1 = first.X;
            var y_1 = first.Y;
            var z_1 = first.Z;
            var t_1 = first.T;
            var x_2 = second.X;
            var y_2 = second.Y;
            var z_2 = second.Z;
            var t_2 = second.T;
            var a = Mod((y_1 - x_1) * (y_2 - x_2));
            var _b = Mod((y_1 + x_1) * (y_2 + x_2));
            var c = Mod(t_1 * 2 * CurveD * t_2);
            var d = Mod(z_1 * 2 * z_2);
            var e = _b - a;
            var f = d - c;
            var g = d + c;
            var h = _b + a;
            var x_3 = e * f;
            var y_3 = g * h;
            var z_3 = f * g;
            var t_3 = e * h;

            return new EdPoint(x_3, y_3, z_3, t_3);
        }

        /// <summary>
        /// Doubling uses only X, Y and Z and computes a fresh T, so the input's T is never read.
        /// </summary>
        private static EdPoint DoublePoint(EdPoint point)
        {
            var x = point.X;
            var y = point.Y;
            var z_1 = point.Z;

            var a = Mod(x * x);
            var _b = Mod(y * y);
            var c = Mod(2 * z_1 * z_1);
            var d = Mod(x + y);
            var e = a + _b;
            var f = e - Mod(d * d);
            var g = a - _b;
            var h = c + g;
            var x_2 = Mod(f * h);
            var y_2 = Mod(g * e);
            var z_2 = Mod(h * g);
            var t = Mod(f * e);

            return new EdPoint(x_2, y_2, z_2, t);
        }

        /// <summary>
        /// Double-and-add from the lowest bit. For e = 5 (binary 101): bit 0 adds P and doubles p
        /// to 2P, bit 1 only doubles p to 4P, and bit 2 adds 4P, giving 5P. For e = 0 it returns
        /// Identity.
        /// </summary>
        private static EdPoint MultiplyPoint(baqwu e, EdPoint p)
        {
            var q = EdPoint.Identity;

            for(;e > 0; e >>= 1)
            {
                if(mvden.vtrfh(e))
                {
                    q = AddPoints(q, p);
                }
                p = DoublePoint(p);
            }

            return q;
        }

        private static baqwu RecoverX(baqwu y, bool xBit)
        {
            baqwu x;
            if(!TryRecoverX(y, xBit, out x))
            {
                throw new CryptographicException("Cannot decode X-coordinate.");
            }

            return x;
        }

        /// <summary>
        /// Solves x^2 = (y^2 - 1) / (d * y^2 + 1) and picks the root whose parity matches xBit;
        /// returns false when y is out of range or no root exists.
        /// </summary>
        private static bool TryRecoverX(baqwu y, bool xBit, out baqwu x)
        {
            x = 0;

            // Accepting y at or above FieldPrime would let two encodings decode to the same point.
            if(y >= FieldPrime)
            {
                return false;
            }

            // Despite its name, xx holds y squared here, and yy_1 holds the candidate x squared.
            var xx = y * y;
            var yy_1 = (xx - 1) * Inverse(CurveD * xx + 1);

            if(yy_1 == 0)
            {
                // When x^2 is 0, x is 0, which is even, so the encoding is accepted only when the
                // parity bit is clear.
                return !xBit;
            }

            // Candidate root via the exponent (p+3)/8; if its square misses, multiplying by
            // SqrtMinusOne gives the other candidate, and if that misses too the value has no
            // square root.
            var yy = yy_1.evprx((FieldPrime + 3) / 8, FieldPrime);

            if((yy * yy - yy_1).tykui(FieldPrime) != 0)
            {
                yy = Mod(yy * SqrtMinusOne);
            }

            if((yy * yy - yy_1).tykui(FieldPrime) != 0)
            {
                return false;
            }

            // Negating modulo FieldPrime flips the parity, because FieldPrime is odd.
            if(mvden.vtrfh(yy) != xBit)
            {
                yy = FieldPrime - yy;
            }

            x = yy;
            
            return true;
        }

        /// <summary>
        /// Converts to affine with one inversion, writes y into 32 bytes via qaypp, and stores x's
        /// parity in the top bit of byte 31, which y leaves unused.
        /// </summary>
        private static byte[] EncodePoint(EdPoint p)
        {
            var z_1 = Inverse(p.Z);
            var x = Mod(p.X * z_1);
            var y = Mod(p.Y * z_1);

            var s = new byte[32];

            mvden.qaypp(y, s);

            if(mvden.vtrfh(x))
            {
                s[31] |= 0x80;
            }

            return s;
        }

        private static bool TryDecodePoint(byte[] data, int offset, out EdPoint R)
        {
            var xBit = false;

            // Too few bytes throws, whereas 32 bytes that do not form a curve point return false
            // with R set to Identity.
            if(offset + 32 > data.Length) throw new CryptographicException("Invalid data.");
            
            var y = ToNumber(data, offset, 32, p => {
                // The top bit of byte 31 carries x's parity; it is read and then cleared on the
                // copy before y is parsed.
                xBit = (p[31] & 0x80) == 0x80;
                p[31] &= 0x7F;
            });

            if(TryRecoverX(y, xBit, out var x) && IsOnCurve(x, y))
            {
                R = new EdPoint(x, y, 1, Mod(x * y));
                return true;
            }

            R = EdPoint.Identity;
            return false;
        }

        /// <summary>
        /// Tests -x^2 + y^2 == 1 + d * x^2 * y^2 modulo FieldPrime.
        /// </summary>
        private static bool IsOnCurve(baqwu x, baqwu y)
        {
            var xx = x * x;
            var yy = y * y;
            var d = (Mod(yy - xx - 1 - CurveD * xx * yy) == 0);
            return d;
        }
        
        /// <summary>
        /// Clamps the lower half of the key hash: byte 0 loses its three low bits, and byte 31
        /// loses its top bit and gains the next one. For example, byte 0 of 0x07 becomes 0x00, and
        /// byte 31 of 0x80 becomes 0x40.
        /// </summary>
        private static baqwu GetScalar(HashedKey k)
        {
            return ToNumber(k.Hash, 0, 32, p => {
                p[31] &= 0x7F;
                p[31] |= 0x40;
                p[0] &= 0xF8;
            });
        }

        /// <summary>
        /// Swaps the two values when swap is set (the cswap of RFC 7748).
        /// </summary>
        private static void Swap(bool swap, ref baqwu a, ref baqwu b)
        {
            if(swap)
            {
                var t = a;
                a = b;
                b = t;
            }
        }

        #endregion

        /// <summary>
        /// The X25519 function of RFC 7748, section 5: multiplies the u-coordinate (32 bytes,
        /// little-endian, top bit ignored, reduced modulo FieldPrime) by the clamped 32-byte scalar
        /// and returns the resulting u-coordinate as 32 bytes. The public key is X25519(k, 9); the
        /// shared secret is X25519(k, peer's public key), all zeros for a small-order peer key.
        /// </summary>
        internal static byte[] X25519(byte[] scalar, byte[] uCoordinate)
        {
            if(scalar == null || scalar.Length != 32)
            {
                throw new ArgumentException("Scalar has invalid length.");
            }

            if(uCoordinate == null || uCoordinate.Length != 32)
            {
                throw new ArgumentException("U-coordinate has invalid length.");
            }

            var k = ToNumber(scalar, 0, 32, p => {
                p[0] &= 0xF8;
                p[31] &= 0x7F;
                p[31] |= 0x40;
            });
            var x_1 = Mod(ToNumber(uCoordinate, 0, 32, p => p[31] &= 0x7F));

            baqwu x_2 = 1;
            baqwu z_2 = 0;
            var x_3 = x_1;
            baqwu z_3 = 1;
            var swap = false;

            for(var t = 254; t >= 0; t--)
            {
                var k_t = mvden.vtrfh(k >> t);
                swap ^= k_t;
                Swap(swap, ref x_2, ref x_3);
                Swap(swap, ref z_2, ref z_3);
                swap = k_t;

                var a = Mod(x_2 + z_2);
                var aa = Mod(a * a);
                var b = Mod(x_2 - z_2);
                var bb = Mod(b * b);
                var e = Mod(aa - bb);
                var c = Mod(x_3 + z_3);
                var d = Mod(x_3 - z_3);
                var da = Mod(d * a);
                var cb = Mod(c * b);
                x_3 = Mod((da + cb) * (da + cb));
                z_3 = Mod(x_1 * Mod((da - cb) * (da - cb)));
                x_2 = Mod(aa * bb);
                z_2 = Mod(e * (aa + A24 * e));
            }

            Swap(swap, ref x_2, ref x_3);
            Swap(swap, ref z_2, ref z_3);

            // Inverse(0) is 0, so a zero z_2 gives the all-zero result RFC 7748 expects.
            var result = new byte[32];
            mvden.qaypp(Mod(x_2 * Inverse(z_2)), result);
            return result;
        }

        /// <summary>
        /// Returns null in FIPS-only mode, for a name zzuds.mkurf cannot parse, or for anything
        /// other than EdDsa at 256 bits.
        /// </summary>
        internal static pdxpu iatzp(string algName)
        {
            if(CryptoHelper.UseFipsAlgorithmsOnly)
            {
                return null;
            }

            AsymmetricKeyAlgorithmId algId;
            int keySize;
            if(!zzuds.mkurf(algName, out algId, out keySize))
            {
                return null;
            }

            if(algId != AsymmetricKeyAlgorithmId.EdDsa || keySize != KeySizeBits)
            {
                return null;
            }

            return new Factory();
        }

        #region Internal classes

        /// <summary>
        /// Caches the clamped scalar, the full 64-byte key hash, the public point and its 32-byte
        /// encoding, all derived together by EnsurePrivateKey.
        /// </summary>
        private class PrivateKeyData
        {
            public baqwu Scalar { get; private set; }
            public byte[] Hash { get; private set; }
            public EdPoint Point { get; private set; }
            public byte[] Encoded { get; private set; }
            
            public PrivateKeyData(baqwu scalar, byte[] hash, EdPoint point, byte[] encoded)
            {
                Scalar = scalar;
                Hash = hash;
                Point = point;
                Encoded = encoded;
            }
        }

        private class PublicKeyData
        {
            public EdPoint Point { get; private set; }

            public PublicKeyData(EdPoint point)
            {
                Point = point;
            }
        }

        private class HashedKey
        {
            public byte[] Key { get; private set; }
            public byte[] Hash { get; private set; }

            public HashedKey(byte[] privateKey)
            {
                Key = privateKey;
                // Hashes exactly the first 32 bytes, which the constructor's length check
                // guarantees exist.
                Hash = Sha512(privateKey, 0, 32);
            }
        }

        /// <summary>
        /// Extended coordinates: affine x = X/Z, y = Y/Z and T = X*Y/Z; Identity is (0, 1, 1, 0).
        /// </summary>
        private struct EdPoint
        {
            // ReSharper disable once InconsistentNaming
            public static readonly EdPoint Identity = new EdPoint(0, 1, 1, 0);

            public EdPoint(baqwu x, baqwu y, baqwu z, baqwu t)
            {
                X = x;
                Y = y;
                Z = z;
                T = t;
            }

            #region Fields

            public baqwu X;
            public baqwu Y;
            public baqwu Z;
            public baqwu T;

            #endregion

            #region Public functions

            public override bool Equals(object obj)
            {
                var p = this;
                var q = (EdPoint) obj;
                
                // Compares X/Z and Y/Z by cross-multiplication; T is not compared.
                if((p.X * q.Z - q.X * p.Z).tykui(FieldPrime) != 0) { return false; }
                if((p.Y * q.Z - q.Y * p.Z).tykui(FieldPrime) != 0) { return false; }

                return true;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public override string ToString()
            {
                return Format("X");
            }
            
            /// <summary>
            /// Prints the four coordinates on separate lines, each formatted by piqih.
            /// </summary>
            public string Format(string format)
            {
                return string.Format("[\n  {0},\n  {1},\n  {2},\n  {3}\n]", 
                    mvden.piqih(X, format),
                    mvden.piqih(Y, format),
                    mvden.piqih(Z, format),
                    mvden.piqih(T, format));
            }

            #endregion
        }


        #endregion
        
        private class Factory : pdxpu
        {
            public sippy kstdc(PrivateKeyInfo info)
            {
                return new qpivg(info.bengj(), info.kqkqa());
            }

            public sippy iycja(PublicKeyInfo info)
            {
                return new qpivg(null, info.ToBytes());
            }

            /// <summary>
            /// Builds a private-only key from 32 bytes returned by CryptoHelper.dqkjz; its public
            /// key is derived on first use of juaxd.
            /// </summary>
            public sippy faxgz()
            {
                return new qpivg(CryptoHelper.dqkjz(32), null);
            }
        }
    }
}
