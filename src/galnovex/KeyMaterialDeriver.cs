/*
 * Derives a TLS master secret from a pre-master secret along one of two paths.
 * PrfMasterSecretDeriver runs the PRF itself through TlsPrf. DelegatingMasterSecretDeriver packs
 * the protocol, label, seed and hash into KeyDerivationParameters and passes them to an external
 * KeyMaterialDeriver. TlsPrf builds on HmacExpander, using either one HMAC hash or two expanders
 * whose outputs are XORed. Ssl3Prf is a separate expansion made from plain MD5 and SHA-1. Each
 * expander keeps its chain state between GetBytes calls until Reset starts it again from the seed.
 */
using System;
using System.Security.Cryptography;
using Rebex;
using Rebex.Net;
using Rebex.Security.Cryptography;
using Rebex.Security.Certificates;

namespace galnovex {
    /// <summary>
    /// Common contract for both paths: callers pass a protocol, one of the labels below, a hash and
    /// a seed, get back the derived bytes, and call Dispose when done.
    /// </summary>
    internal abstract class MasterSecretDeriver:
IDisposable
{
        /// <summary>
        ///   Master secret derivation string.
        /// </summary>
        public const string
MasterSecretLabel = "master secret";

        /// <summary>
        ///   Extended master secret derivation string.
        /// </summary>
        public const string
ExtendedMasterSecretLabel = "extended master secret";

        public abstract byte[] DeriveMasterSecret(TlsProtocol protocol, string label, SignatureHashAlgorithm hashAlgorithm,
                byte[] seed);

        public abstract void Dispose();
    }

    /// <summary>
    ///   Deriver based on use of the secret function and secret seed.
    /// </summary>
    internal class PrfMasterSecretDeriver:
MasterSecretDeriver {
        /// <summary>
        /// Stores the array passed in, not a copy, so Dispose clears the caller's array too.
        /// </summary>
        private readonly byte[] preMasterSecret;
        public byte[] PreMasterSecret { get { return preMasterSecret; }}

        public PrfMasterSecretDeriver (byte[] secret) {
            preMasterSecret = secret;
        }

        public override byte[] DeriveMasterSecret(TlsProtocol protocol, string label, SignatureHashAlgorithm hashAlgorithm,
                byte[] seed) {
            // Protocols whose value is below 771 always use the combined MD5SHA1 PRF, whatever
            // hash the caller passed.
            if ((int)protocol < 771)
                hashAlgorithm = SignatureHashAlgorithm.MD5SHA1;

            var prf = new TlsPrf (hashAlgorithm, preMasterSecret, label, seed);

            try {
                // The output length is always 48 bytes here, whatever the protocol or hash.
                return prf.GetBytes (48);
            } finally {
                // Runs even if GetBytes throws, so the PRF's expanders are always reset.
                prf.Reset();
                prf.Release();
            }
        }

        public override void Dispose() {
            // Overwrites the secret with zeros; after this the deriver yields output from an
            // all-zero secret.
            Array.Clear (preMasterSecret, 0, preMasterSecret.Length);
        }
    }


    /// <summary>
    ///   Deriver delegating the process to an external key material deriver.
    /// </summary>
    internal class DelegatingMasterSecretDeriver:
MasterSecretDeriver {
        private readonly KeyMaterialDeriver deriver;

        public DelegatingMasterSecretDeriver(KeyMaterialDeriver keyMaterialDeriver) {
            deriver = keyMaterialDeriver;
        }

        public override byte[] DeriveMasterSecret(TlsProtocol protocol, string label, SignatureHashAlgorithm hashAlgorithm,
                byte[] seed) {
            var parameters = new KeyDerivationParameters();
            parameters.KeyDerivationFunction = "TLS_PRF";
            parameters.xvzlz = (int)protocol;
            parameters.ogjhu = seed;
            // The label is sent as its ASCII bytes, matching how TlsPrf encodes it locally.
            parameters.uqmvk = EncodingTools.ASCII.GetBytes (label);

            // Below TLS 1.2 no hash is set, leaving the choice to the external deriver; the hash is
            // passed by the name of the enum value.
            if (protocol >= TlsProtocol.TLS12)
                parameters.HashAlgorithm = zzuds.qwjfl (hashAlgorithm.ToString());

            return deriver.DeriveKeyMaterial (parameters);
        }

        public override void Dispose() {
            // Disposal passes on to the external deriver, which this object then no longer can
            // use.
            deriver.Dispose();
        }
    }

    /// <summary>
    ///   HMAC expand algorithm (RFC 5246).
    /// </summary>
    internal class HmacExpander:
DeriveBytes {
        /// <summary>
        /// Holds the chained HMAC value; it starts as the seed and each block replaces it with the
        /// HMAC of itself.
        /// </summary>
        private byte[] chain;
        private byte[] seed;
        private IHashTransform hmac;
        private cixsh output;
        /// <summary>
        ///   Creates a new instance of the object.
        /// </summary>
        public HmacExpander(HashingAlgorithmId algorithm, byte[] secret, byte[] seedData) {
            var hashing = new HashingAlgorithm (algorithm);
            hashing.KeyMode = HashingAlgorithmKeyMode.HMAC;
            hashing.SetKey (secret);
            hmac = hashing.CreateTransform();

            seed = seedData;
            output = new cixsh();

            Reset();
        }

        public override void Reset() {
            output.pmteg();
            chain = seed;
        }

        /// <summary>
        /// Each pass adds one whole HMAC output over chain plus seed, so with SHA-256 (32 bytes per
        /// block) a request for 48 bytes runs two passes and holds 64 bytes.
        /// </summary>
        public override byte[] GetBytes(int count) {
            while (output.Length < count) {
                hmac.Process (chain, 0, chain.Length);
                chain = hmac.GetHash();
                // Resetting after each hash makes the next HMAC cover only the data processed
                // after it.
                hmac.Reset();
                hmac.Process (chain, 0, chain.Length);
                hmac.Process (seed, 0, seed.Length);
                var block = hmac.GetHash();
                hmac.Reset();
                output.Write (block, 0, block.Length);
            }

            var result = output.ssuii (0, count);
            output.eeugz(count);
            return result;
        }

        /// <summary>
        /// Disposes the HMAC and drops the seed and chain, so the expander must not be used
        /// afterwards.
        /// </summary>
        public void Release() {
            hmac.Dispose();
            chain = null;
            seed = null;
        }
    }

    /// <summary>
    ///   TLS 1.0/1.1/1.2 PRF algorithm (RFC 2246, RFC 4346, RFC 5246).
    /// </summary>
    internal class TlsPrf:
DeriveBytes {
        private SignatureHashAlgorithm hashAlgorithm;
        private HmacExpander expander;
        private HmacExpander md5Expander;
        private HmacExpander sha1Expander;
        /// <summary>
        /// expander is null in the MD5SHA1 case, which uses the two paired expanders instead.
        /// </summary>
        public override void Reset() {
            if (hashAlgorithm != SignatureHashAlgorithm.MD5SHA1)
                expander?.Reset();
            else {
                md5Expander.Reset();
                sha1Expander.Reset();
            }
        }

        /// <summary>
        ///   Gets key material of required length.
        /// </summary>
        /// <param name="cb">Required length.</param>
        public override byte[] GetBytes(int cb) {
            if (hashAlgorithm != SignatureHashAlgorithm.MD5SHA1)
                return expander.GetBytes (cb);
            else {
                var md5Bytes = md5Expander.GetBytes (cb);
                var sha1Bytes = sha1Expander.GetBytes (cb);
                var result = new byte[cb];

                // Both expanders produce exactly cb bytes, so the XOR covers every position of the
                // result.
                for (int num = 0; num < cb; num++)
                    result [num] = (byte)(md5Bytes [num] ^ sha1Bytes [num]);

                return result;
            }
        }

        /// <summary>
        ///   Creates new instance of the class.
        /// </summary>
        public TlsPrf(SignatureHashAlgorithm algorithm, byte[] secret, string label, byte[] seed) {
            hashAlgorithm = algorithm;
            var labelBytes = EncodingTools.ASCII.GetBytes (label);
            // Label bytes come first, then the seed, and both expanders receive this joined value
            // as their seed.
            var labelAndSeed = new byte[labelBytes.Length + seed.Length];
            Array.Copy (labelBytes, 0, labelAndSeed, 0, labelBytes.Length);
            Array.Copy (seed, 0, labelAndSeed, labelBytes.Length, seed.Length);

            if (hashAlgorithm != SignatureHashAlgorithm.MD5SHA1) {
                HashingAlgorithmId hashingId;

                switch (algorithm) {
                case SignatureHashAlgorithm.SHA256:
                    hashingId = HashingAlgorithmId.SHA256;
                    break;
                case SignatureHashAlgorithm.SHA384:
                    hashingId = HashingAlgorithmId.SHA384;
                    break;
                case SignatureHashAlgorithm.SHA512:
                    hashingId = HashingAlgorithmId.SHA512;
                    break;
                // Only SHA-256, SHA-384 and SHA-512 are supported for a single-hash PRF; any other
                // value throws.
                default:
                    throw new TlsException (fsdzm.hqmvl, mdqmh.uempx, "Unsupported algorithm.", null);
                }

                expander = new HmacExpander (hashingId, secret, labelAndSeed);
            } else {
                // For an odd-length secret the two halves share the middle byte: a 5-byte secret
                // gives half 3, with bytes 0-2 in the first half and 2-4 in the second.
                var half = (secret.Length + 1) / 2;

                var firstHalf = new byte[half];
                var secondHalf = new byte[half];
                Array.Copy (secret, 0, firstHalf, 0, half);
                Array.Copy (secret, secret.Length - half, secondHalf, 0, half);

                md5Expander = new HmacExpander ((HashingAlgorithmId)65543, firstHalf, labelAndSeed);
                sha1Expander = new HmacExpander (HashingAlgorithmId.SHA1, secondHalf, labelAndSeed);
            }
        }

        public void Release() {
            expander?.Release();
            md5Expander?.Release();
            sha1Expander?.Release();
        }
    }

    /// <summary>
    ///   SSL 3.0 PRF algorithm (RFC 6101).
    /// </summary>
    internal class Ssl3Prf:
DeriveBytes {
        private byte[] seed;
        private byte[] secret;
        private IHashTransform md5;
        private IHashTransform sha1;
        private int iteration;
        private byte[] labelBuffer;
        private cixsh output = new cixsh();
        /// <summary>
        ///   Creates a new instance of the object.
        /// </summary>
        public Ssl3Prf(byte[] secretData, byte[] seedData) {
            secret = secretData;
            seed = seedData;
            md5 = new HashingAlgorithm (HashingAlgorithmId.MD5).CreateTransform();
            sha1 = new HashingAlgorithm (HashingAlgorithmId.SHA1).CreateTransform();

            // Iteration n uses a label of n copies of the n-th letter ('A', "BB", "CCC" and so
            // on), so these 26 bytes cover at most 26 iterations, or 416 bytes of output.
            labelBuffer = new byte[26];

            Reset();
        }

        public override void Reset() {
            output.pmteg();
            iteration = 1;
        }

        /// <summary>
        ///   Gets key material of specified length.
        /// </summary>
        public override byte[] GetBytes(int count) {
            // Each pass adds one 16-byte MD5 block, MD5(secret + SHA-1(label + secret + seed)); a
            // 48-byte request runs three passes with labels "A", "BB" and "CCC".
            while (output.Length < count) {
                for (int num = 0; num < iteration; num++)
                    labelBuffer [num] = (byte)(('A' - 1 + iteration));

                sha1.Reset();
                sha1.Process (labelBuffer, 0, iteration);
                sha1.Process (secret, 0, secret.Length);
                sha1.Process (seed, 0, seed.Length);

                md5.Reset();
                md5.Process (secret, 0, secret.Length);
                // 0x14 is the 20-byte SHA-1 output, which becomes the tail of the MD5 input.
                md5.Process (sha1.GetHash(), 0, 0x14);
                output.Write (md5.GetHash(), 0, 0x10);
                // The iteration count keeps rising across GetBytes calls and returns to 1 only on
                // Reset.
                iteration++;
            }

            var result = output.ssuii (0, count);
            output.eeugz(count);
            return result;
        }

        public void Release() {
        }
    }
}
