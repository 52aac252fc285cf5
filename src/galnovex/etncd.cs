/*
 * Pairs a byte buffer with its declared byte length, which must match at construction, and records
 * whether the constructor ran. It converts implicitly to the raw buffer. Equality combines the
 * buffer's own Equals with the size.
 */
using System;
using System.Diagnostics;

namespace galnovex
{
    internal struct etncd : IEquatable<etncd>
    {
        [twiit]
        private twqcv<byte> bytes;

        [twiit]
        private readonly jamgf size;

        [twiit]
        private bool initialized;

        public bool uoyai => initialized;

        public twqcv<byte> okmoi => bytes;

        public jamgf vsyeq => size;

        public etncd(twqcv<byte> value, jamgf sizeInBytes)
        {
            // For example, a jamgf of 12 accepts only a 12-byte buffer; any other length throws
            // ArgumentException.
            if (value.Length != sizeInBytes.vqwwp)
            {
                throw new ArgumentException("key");
            }
            bytes = value;
            size = sizeInBytes;
            initialized = true;
        }

        [Conditional("DEBUG")]
        public void duxes()
        {
            if (!uoyai)
            {
                mvphh.xvcdw<etncd>();
            }
        }

        /// <summary>
        /// Unlike nxawb's conversion, this one does not run the initialization check, so a default
        /// instance yields its default buffer.
        /// </summary>
        public static implicit operator twqcv<byte>(etncd iv)
        {
            return iv.okmoi;
        }

        public bool Equals(etncd other)
        {
            if (bytes.Equals(other.bytes))
            {
                return size.Equals(other.size);
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is etncd && Equals((etncd)obj);
        }

        public override int GetHashCode()
        {
            return bytes.GetHashCode() * 397 ^ size.GetHashCode();
        }
    }
}
