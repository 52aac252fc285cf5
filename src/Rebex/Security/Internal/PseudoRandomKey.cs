/*
 * Wraps a non-empty byte slice as a key value and records whether it came through the constructor,
 * so a default instance stays invalid and Validate can reject it. Equality and hashing go only
 * through the slice, and the implicit conversion hands the slice back wherever a twqcv<byte>
 * is expected.
 */
using System;
using galnovex;

namespace Rebex.Security.Internal
{
    /// <summary>
    /// Represents a pseudo-random key.
    /// </summary>
    struct PseudoRandomKey : IEquatable<PseudoRandomKey>
    {
        const string InvalidObjectMessage = "Object is not valid (PseudoRandomKey).";
        [twiit]
        private twqcv<byte> keyMaterial;
        [twiit]
        private bool valid;

        public PseudoRandomKey(twqcv<byte> key)
        {
            // Zeroes both fields first, because a struct constructor must assign every field
            // before it returns.
            this = default(PseudoRandomKey);
            if (key.uvgli)
                throw new ArgumentException("key");
            keyMaterial = key;
            valid = true;
        }

        /// <summary>
        /// Gets the key material.
        /// </summary>
        public twqcv<byte> KeyMaterial => keyMaterial;

        /// <summary>
        /// Gets a value indicating whether the current instance is valid.
        /// </summary>
        public bool IsValid => valid;

        /// <summary>
        /// Validates pseudorandom key.
        /// </summary>
        /// <exception cref="InvalidOperationException"><see cref="IsValid"/> is <b>false</b></exception>
        public void Validate()
        {
            if (!IsValid)
                throw new InvalidOperationException(InvalidObjectMessage);
        }

        /// <exclude />
        public bool Equals(PseudoRandomKey other)
        {
            // Only the key material is compared and the valid flag takes no part, so two instances
            // with equal slices are equal whatever their flags.
            return KeyMaterial.Equals(other.KeyMaterial);
        }

        /// <exclude />
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // The type test comes before the unboxing cast, so a boxed value of another type
            // returns false instead of throwing.
            return obj is PseudoRandomKey && Equals((PseudoRandomKey)obj);
        }

        /// <exclude />
        public override int GetHashCode()
        {
            return KeyMaterial.GetHashCode();
        }

        public static implicit operator twqcv<byte>(PseudoRandomKey prk)
        {
            return prk.KeyMaterial;
        }
    }
}
