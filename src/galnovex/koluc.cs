/*
 * Holds an optional non-negative integer. The constructor rejects negatives and marks the value
 * present, while a default instance has no value and a number of 0. Equality and hashing look only
 * at the number, so default(koluc) equals new koluc(0) even though only the latter reports enucc;
 * tqnkc is the check that tells them apart.
 */
using System;

namespace galnovex
{
    internal struct koluc : IEquatable<koluc>
    {
        private bool hasValue;

        private int number;

        public bool enucc
        {
            get
            {
                return hasValue;
            }
            private set
            {
                hasValue = value;
            }
        }

        public int flchc
        {
            get
            {
                return number;
            }
            private set
            {
                number = value;
            }
        }

        public koluc(int value)
        {
            // Clears both fields so the private setters may run inside the struct constructor.
            this = default(koluc);
            if (value < 0)
            {
                // Zero is allowed; -1 throws ArgumentException.
                throw new ArgumentException("value");
            }
            flchc = value;
            enucc = true;
        }

        public static implicit operator int(koluc @this)
        {
            return @this.flchc;
        }

        public bool Equals(koluc other)
        {
            return flchc == other.flchc;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is koluc && Equals((koluc)obj);
        }

        public override int GetHashCode()
        {
            return flchc;
        }

        public void tqnkc()
        {
            // Calls mvphh.xvcdw for an instance that was never built with the constructor.
            if (!enucc)
            {
                mvphh.xvcdw<koluc>();
            }
        }

        public static bool operator ==(koluc left, koluc right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(koluc left, koluc right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Shows only the number, for example "Value: 7".
        /// </summary>
        public override string ToString()
        {
            return vsbil.yaxws("Value: {0}", flchc);
        }
    }
}
