/*
 * Extension methods over sequences that put one extra item at the front or back, cast, project,
 * run an action on each item, or write each item to a Rebex log. The public methods check their
 * arguments and hand the work to private iterators, so argument errors surface at call time while
 * the items are produced lazily, one per MoveNext. ForEach is the only eager one. LogItems is
 * built on Do, so nothing is logged until its result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Rebex;

namespace galnovex
{
    internal static class LinqExtensions
    {
        public static IEnumerable<T> PrependItem<T>(this IEnumerable<T> values, T item)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            // The checks live here rather than in the iterator, so a null sequence throws at call
            // time and not on first enumeration.
            return PrependIterator<T>(values, item);
        }

        public static IEnumerable<TReturn> CastItems<TReturn>(this IEnumerable source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // Being an iterator itself, this method runs its null check only when enumeration
            // starts. An item that is not a TReturn throws when reached; a null item becomes null
            // for a reference type but throws for a non-nullable value type.
            foreach (object item in source)
            {
                yield return (TReturn)item;
            }
        }

        public static IEnumerable<T> AppendItem<T>(this IEnumerable<T> source, T item)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            return AppendIterator<T>(source, item);
        }

        public static IEnumerable<T> LogItems<T>(this IEnumerable<T> source, Rebex.ILogWriter logWriter)
        {
            return LogItems<T>(source, logWriter, string.Empty);
        }

        public static IEnumerable<T> LogItems<T>(this IEnumerable<T> source, Rebex.ILogWriter logWriter, string prefix)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (logWriter == null)
            {
                throw new ArgumentNullException("logWriter");
            }
            // A null prefix is treated as empty. Each message is the prefix plus the item's text,
            // so prefix "row " and item 7 give "row 7", and a null item logs just the prefix.
            prefix = prefix ?? string.Empty;
            return Do<T>(source, item => logWriter.Write(Rebex.LogLevel.Info, typeof(LinqExtensions), -1, "LINQEXTENSIONS", prefix + (item != null ? item.ToString() : null)));
        }

        public static void ForEach<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            ForEachCore<TSource>(source, action);
        }

        public static IEnumerable<TSource> Do<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            // The action runs just before each item is yielded. It therefore runs again on every
            // fresh enumeration, and never for items the caller does not reach.
            return DoIterator<TSource>(source, action);
        }

        public static IEnumerable<TReturn> SelectItems<TSource, TReturn>(this IEnumerable<TSource> source, Func<TSource, TReturn> selector)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (selector == null)
            {
                throw new ArgumentNullException("source");
            }
            // As in CastItems, both checks wait until enumeration starts.
            foreach (TSource item in source)
            {
                yield return selector(item);
            }
        }

        private static IEnumerable<T> AppendIterator<T>(IEnumerable<T> source, T item)
        {
            foreach (T current in source)
            {
                yield return current;
            }
            yield return item;
        }

        private static IEnumerable<TSource> DoIterator<TSource>(IEnumerable<TSource> source, Action<TSource> action)
        {
            foreach (TSource item in source)
            {
                action(item);
                yield return item;
            }
        }

        private static void ForEachCore<TSource>(IEnumerable<TSource> source, Action<TSource> action)
        {
            foreach (TSource item in source)
            {
                action(item);
            }
        }

        private static IEnumerable<T> PrependIterator<T>(IEnumerable<T> values, T item)
        {
            yield return item;
            foreach (T current in values)
            {
                yield return current;
            }
        }
    }
}
