/*
 * Creates optional values: auxjd rejects null, wraps the value in SomeValue and casts it to rhmoy,
 * while txibv returns the static rhmoy tlfzp member.
 */
using System;
using System.Diagnostics;

namespace galnovex
{
    [DebuggerStepThrough]
    abstract class bwznh
    {
        #region String Constants

        public const string NoneText = "<None>";
        public const string SomeFormat = "Some {0}";
        public const string EmptyMessage = "Optional is empty (none).";

        #endregion

        #region Factory methods

        public static rhmoy<T> auxjd<T>(T value)
        {
            // Boxing to object lets any T be checked, so an int 0 passes while a null string
            // throws.
            if ((object) value == null) throw new ArgumentNullException();
            return (rhmoy<T>) new SomeValue<T>(value);
        }

        public static
            rhmoy<T> txibv<T>()
        {
            return
                rhmoy
                    <T>
                    .
                    tlfzp;
        }

        #endregion
    }
}
