/*
 * Models a type with exactly one value: every Unit equals every other Unit and compares equal to
 * it, so all equality and ordering answers are fixed constants.
 */
using System;
using System.Diagnostics;

namespace galnovex
{
    /// <summary>
	///  The Unit structure represents a type with exactly one value.
	/// </summary>
    [DebuggerStepThrough]
	struct Unit : IEquatable<Unit>, IComparable<Unit>
    {
		public static readonly Unit Default = new Unit();

		const string Text = "Unit";

        public override int GetHashCode()
        {
            // A constant hash is consistent with Equals returning true for every Unit.
            return 0;
        }

        public override bool Equals(object obj)
        {
            // Only a boxed Unit matches, so null or any other type gives false.
            return obj is Unit;
        }

        public bool Equals(Unit other)
        {
            return true;
        }

        public int CompareTo(Unit other)
        {
            return 0;
        }

        public override string ToString()
        {
            return Text;
        }

        public static bool operator ==(Unit lhs, Unit rhs)
        {
            return true;
        }

        public static bool operator !=(Unit lhs, Unit rhs)
        {
            return false;
        }

        /// <summary>
        /// Because all values are equal, the strict operators always return false and the inclusive
        /// ones always return true.
        /// </summary>
        public static bool operator >(Unit lhs, Unit rhs)
        {
            return false;
        }

        public static bool operator >=(Unit lhs, Unit rhs)
        {
            return true;
        }

        public static bool operator <(Unit lhs, Unit rhs)
        {
            return false;
        }

        public static bool operator <=(Unit lhs, Unit rhs)
        {
            return true;
        }

    }
}
