/*
 * Models a type with exactly one value: every njvcl equals every other njvcl and compares equal to
 * it, so all equality and ordering answers are fixed constants.
 */
using System;
using System.Diagnostics;

namespace galnovex
{
    /// <summary>
	///  The njvcl structure (unit) represents a type with exactly one value.
	/// </summary>
    [DebuggerStepThrough]
	struct njvcl : IEquatable<njvcl>, IComparable<njvcl>
    {
		public static readonly njvcl Default = new njvcl();

		public static readonly njvcl hxcng = Default;

		const string Text = "Unit";

        public override int GetHashCode()
        {
            // A constant hash is consistent with Equals returning true for every njvcl.
            return 0;
        }

        public override bool Equals(object obj)
        {
            // Only a boxed njvcl matches, so null or any other type gives false.
            return obj is njvcl;
        }

        public bool Equals(njvcl other)
        {
            return true;
        }

        public int CompareTo(njvcl other)
        {
            return 0;
        }

        public override string ToString()
        {
            return Text;
        }

        public static bool operator ==(njvcl lhs, njvcl rhs)
        {
            return true;
        }

        public static bool operator !=(njvcl lhs, njvcl rhs)
        {
            return false;
        }

        /// <summary>
        /// Because all values are equal, the strict operators always return false and the inclusive
        /// ones always return true.
        /// </summary>
        public static bool operator >(njvcl lhs, njvcl rhs)
        {
            return false;
        }

        public static bool operator >=(njvcl lhs, njvcl rhs)
        {
            return true;
        }

        public static bool operator <(njvcl lhs, njvcl rhs)
        {
            return false;
        }

        public static bool operator <=(njvcl lhs, njvcl rhs)
        {
            return true;
        }

    }
}
