/*
 * Turns a shared secret and an exchange hash into session key bytes. yxzda hashes H, a key letter
 * and the session id through a qskym deriver, then keeps hashing H followed by every earlier block
 * until enough bytes exist. iunag hashes a 4-byte big-endian length and the secret around the
 * caller's data. wjsuk gets the same hash from a Rebex KeyMaterialDeriver that holds the secret
 * itself, with the length header built by nrlwn.
 */
using System;
using System.IO;
using galnovex;
namespace galnovex
{
    class yxzda
    {
        /// <summary>
        /// Every block of key material comes from this deriver's cffgn, so its hash length sets the
        /// block size.
        /// </summary>
        readonly qskym deriver;
        readonly byte[] exchangeHash;
        readonly byte[] sessionId;

        
        public yxzda(qskym keyDeriver, byte[] hash, byte[] session)
        {
            deriver = keyDeriver;
            exchangeHash = hash;
            sessionId = session;
        }

        /// <summary>
        /// Returns count bytes for the key named by letter. With a 32-byte hash and count 48, the
        /// first hash fills bytes 0 to 31. H and that block are then hashed again, and 16 bytes of
        /// the second hash fill bytes 32 to 47. A count of 0 returns an empty array without
        /// hashing.
        /// </summary>
        public byte[] lovsb(char letter, int count)
        {
            if (count == 0)
                return new byte[0];

            MemoryStream stm = new MemoryStream();
            stm.Write(exchangeHash, 0, exchangeHash.Length);
            stm.WriteByte((byte)letter);
            stm.Write(sessionId, 0, sessionId.Length);

            byte[] res = deriver.cffgn(null, stm.ToArray());
            // Cuts the stream back to H alone, so each later block hashes H followed by all blocks
            // so far, without the letter and session id.
            stm.SetLength(exchangeHash.Length);

            byte[] key = new byte[count];

            
            
            int offset = 0;
            for (; ; )
            {
                // Takes a whole block or only what is still needed, so the last block may be cut
                // short.
                int n = Math.Min(res.Length, count - offset);
                Array.Copy(res, 0, key, offset, n);

                offset += n;
                if (offset == count)
                    break;

                stm.Write(res, 0, res.Length);
                res = deriver.cffgn(null, stm.ToArray());
            }

            return key;
        }
    }
    /// <summary>
    /// One transform is reused by every call, so calls must not overlap.
    /// </summary>
    class iunag: qskym
    {
        readonly Rebex.Security.Cryptography.IHashTransform hashTransform;
        readonly byte[] sharedSecret;
        readonly byte[] secretLength;

        public iunag(Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm, byte[] secret)
        {
            hashTransform = new Rebex.Security.Cryptography.HashingAlgorithm(hashAlgorithm).CreateTransform();
            sharedSecret = secret;

            // The header is the secret's byte count as 4 bytes, reversed on little-endian machines
            // so it is always big-endian.
            secretLength = BitConverter.GetBytes(secret.Length);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(secretLength, 0, secretLength.Length);
        }

        /// <summary>
        /// Input order is prepend, length header, secret, append; a null prepend or append is
        /// skipped.
        /// </summary>
        public override byte[] cffgn(byte[] prepend, byte[] append)
        {
            if (prepend != null)
                hashTransform.Process(prepend, 0, prepend.Length);

            hashTransform.Process(secretLength, 0, secretLength.Length);
            hashTransform.Process(sharedSecret, 0, sharedSecret.Length);

            if (append != null)
                hashTransform.Process(append, 0, append.Length);

            byte[] h = hashTransform.GetHash();
            
            // Reset lets the next call start a new hash instead of continuing this one.
            hashTransform.Reset();
            return h;
        }

        public override void jznnq()
        {
            hashTransform.Dispose();
        }
    }
    /// <summary>
    /// The KeyMaterialDeriver keeps the secret itself, so this class only supplies the bytes placed
    /// around it.
    /// </summary>
    class wjsuk : qskym
    {
        readonly Rebex.Security.Cryptography.KeyMaterialDeriver keyDeriver;
        readonly Rebex.Security.Cryptography.AsymmetricKeyAlgorithm keyAlgorithm;
        readonly Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm;
        byte[] secretPrefix;

        public wjsuk(Rebex.Security.Cryptography.KeyMaterialDeriver materialDeriver, Rebex.Security.Cryptography.AsymmetricKeyAlgorithm algorithm, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgId)
        {
            keyDeriver = materialDeriver;
            keyAlgorithm = algorithm;
            hashAlgorithm = hashAlgId;
            secretPrefix = new byte[0];
        }

        /// <summary>
        /// A negative padding adds that many zero bytes after the header and raises the length:
        /// nrlwn(32, -1) gives 0,0,0,33,0. A positive padding lowers the length and adds no bytes:
        /// nrlwn(32, 0) gives 0,0,0,32. Only byte 3 carries the length. Until this is called the
        /// prefix is empty.
        /// </summary>
        public void nrlwn(int length, int padding)
        {
            if (padding < 0)
            {
                padding = -padding;
                length += padding;
            }
            else
            {
                length -= padding;
                padding = 0;
            }

            secretPrefix = new byte[4 + padding];
            secretPrefix[3] = (byte)length;
        }
        public override byte[] cffgn(byte[] prepend, byte[] append)
        {
            byte[] prefix;

            // With no prepend, only the header goes before the secret. Otherwise prepend comes
            // first and then the header, matching iunag's order.
            if (prepend == null)
            {
                prefix = secretPrefix;
            }
            else
            {
                prefix = new byte[prepend.Length + secretPrefix.Length];
                Array.Copy(prepend, prefix, prepend.Length);
                secretPrefix.CopyTo(prefix, prepend.Length);
            }

            Rebex.Security.Cryptography.KeyDerivationParameters p = new Rebex.Security.Cryptography.KeyDerivationParameters();
            p.KeyDerivationFunction = "HASH";
            p.HashAlgorithm = hashAlgorithm;
            p.SecretPrepend = prefix;
            p.SecretAppend = append;

            return keyDeriver.DeriveKeyMaterial(p);
        }
        // Disposes resources. Must be called when this derivator is
        // no longer needed.
        public override void jznnq()
        {
            keyDeriver.Dispose();
            keyAlgorithm.Dispose();
        }
    }
}
