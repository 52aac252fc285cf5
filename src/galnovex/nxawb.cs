/*
 * Pairs key bytes with a bit-size descriptor and checks at construction that the byte count
 * matches that size. Converting to the raw buffer first runs ytibc, so a default instance is
 * reported to mvphh.xvcdw before its bytes are handed out. Equality combines the buffer's Equals
 * with the size.
 */
using System;

namespace galnovex
{
    internal struct nxawb : IEquatable<nxawb>
    {
        [twiit]
        private twqcv<byte> keyBytes;

        [twiit]
        private readonly etggo keySize;

        [twiit]
        private bool initialized;

        public bool cwabz => initialized;

        public twqcv<byte> ywikv => keyBytes;

        public etggo lfelp => keySize;

        public nxawb(twqcv<byte> key, etggo size)
        {
            // The size is given in bits but compared in bytes through hbkjd; for example,
            // etggo(256) requires exactly 32 bytes.
            if (key.Length != size.hbkjd)
            {
                throw new ArgumentException("key");
            }
            keyBytes = key;
            keySize = size;
            initialized = true;
        }

        public void ytibc()
        {
            if (!cwabz)
            {
                mvphh.xvcdw<nxawb>();
            }
        }

        public static implicit operator twqcv<byte>(nxawb key)
        {
            key.ytibc();
            return key.ywikv;
        }

        public bool Equals(nxawb other)
        {
            if (keyBytes.Equals(other.keyBytes))
            {
                return keySize.Equals(other.keySize);
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is nxawb && Equals((nxawb)obj);
        }

        public override int GetHashCode()
        {
            return keyBytes.GetHashCode() * 397 ^ keySize.GetHashCode();
        }
    }
}
