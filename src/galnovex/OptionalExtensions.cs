/*
 * Extends rhmoy with Select, Where and SelectMany, the method names C# query expressions look for,
 * plus Bind, Flatten and a sequence view. Each operator first checks its delegates, then hands
 * mqypa a function taking the held value and a parameterless function that produces an empty
 * result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace galnovex
{
    [DebuggerStepThrough]
    static class OptionalExtensions
    {
        #region LINQ

        public static rhmoy<TR> Select<TA1, TR>(this rhmoy<TA1> value, rbuys<TA1, TR> selector)
        {
            if (selector == null) throw new ArgumentNullException(nameof(selector));

            return value.mqypa(
                value1 => (rhmoy<TR>) selector(value1),
                () => bwznh.txibv<TR>());
        }

        public static rhmoy<TA> Where<TA>(this rhmoy<TA> value, rbuys<TA, bool> predicate)
        {
            if (predicate == null) throw new ArgumentNullException(nameof(predicate));

            // A value failing the predicate becomes None: with x > 5, a held 3 becomes None and a
            // held 7 is cast back to rhmoy.
            return value.mqypa(
                value1 => predicate(value1) ? (rhmoy<TA>) value1 : bwznh.txibv<TA>(),
                () => bwznh.txibv<TA>());
        }

        public static rhmoy<TR> Flatten<TR>(this rhmoy<rhmoy<TR>> value)
        {
            // The inner rhmoy is returned unchanged, so only one layer of wrapping remains.
            return value.mqypa(
                value1 => value1,
                () => rhmoy<TR>.tlfzp);
        }

        #endregion

        #region Core Operators

        public static rhmoy<TR> Bind<TA1, TR>(this rhmoy<TA1> value, rbuys<TA1, rhmoy<TR>> optionalSelector)
        {
            if (optionalSelector == null) throw new ArgumentNullException(nameof(optionalSelector));

            return value.mqypa(
                optionalSelector,
                () => bwznh.txibv<TR>());
        }

        public static rhmoy<TR> SelectMany<TA1, TR>(this rhmoy<TA1> value, rbuys<TA1, rhmoy<TR>> optionalSelector)
        {
            // Bind performs the null check on optionalSelector.
            return value.Bind(optionalSelector);
        }

        public static rhmoy<TR2> SelectMany<TA1, TR1, TR2>(this rhmoy<TA1> value, rbuys<TA1, rhmoy<TR1>> optionalSelector,
            Func<TA1, TR1, TR2> resultSelector)
        {
            if (optionalSelector == null) throw new ArgumentNullException(nameof(optionalSelector));
            if (resultSelector == null) throw new ArgumentNullException(nameof(resultSelector));

            // Chains the two steps: resultSelector receives both the first value and the one
            // produced by optionalSelector, and its result is wrapped with the rhmoy constructor.
            return value.mqypa(
                value1 => optionalSelector(value1).Bind(value2 => new rhmoy<TR2>(resultSelector(value1, value2))),
                () => bwznh.txibv<TR2>());
        }

        #endregion

        #region IEnumerable

        public static IEnumerable<T> ToEnumerable<T>(this rhmoy<T> value)
        {
            // Yields at most one item, and only when NoValue is false.
            if (!value.NoValue) yield return value.Value();
        }

        #endregion
    }
}
