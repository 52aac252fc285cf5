/*
 * A value type that holds nothing, exactly one item, or an array of items, and lets callers
 * enumerate, index and compare them the same way in every case. The non-generic zeayk
 * supplies factory methods. Implicit conversions from an item, an array or a twqcv<T0> view build
 * values, and the explicit ones read the stored fields back. The kind field decides which of items
 * and oneItem is meaningful, and jusok, the indexer, Equals and the nested pqdbx all branch
 * on it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Rebex;

namespace galnovex
{
    internal struct ajaat<T0> : System.IEquatable<ajaat<T0>>, System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
    {
        [twiit]
        private T0[] items;
        [twiit]
        private T0 oneItem;
        [twiit]
        private uwjvh kind;

        public ajaat(T0 item)
        {
            // Clearing the whole struct first gives every field a value before the constructor
            // returns, as a struct constructor must, and leaves the unused field at its default.
            this = default(ajaat<T0>);
            oneItem = item;
            kind = uwjvh.nbqol;
        }

        public ajaat(T0[] items)
        {
            this = default(ajaat<T0>);
            this.items = items;
            kind = uwjvh.wpinq;
        }

        public bool nlrkw
        {
            get { return kind == uwjvh.nbqol; }
        }

        public bool lxtoc
        {
            get { return kind == uwjvh.wpinq; }
        }

        public bool uowbn
        {
            // A zero-length array counts as empty too, so FromArray(new int[0]) is empty even
            // though lxtoc is true.
            get { return kind == uwjvh.sqoru || jusok == 0; }
        }

        public T0 mqczr
        {
            get { return oneItem; }
        }

        public T0[] zhcra
        {
            get { return items; }
        }

        public int jusok
        {
            get
            {
                switch (kind)
                {
                    case uwjvh.sqoru:
                        return 0;
                    case uwjvh.nbqol:
                        return 1;
                    case uwjvh.wpinq:
                        return items.Length;
                    default:
                        // Reached only if kind holds a value other than the three handled here.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public twqcv<T0> cuiso
        {
            get { return new twqcv<T0>(zhcra); }
        }

        public T0 this[int index]
        {
            get
            {
                // Empty is checked first, so any index on an empty value throws. For an array, an
                // out-of-range index throws from the array access itself. For example,
                // FromItem("a")[0] is "a" and FromItem("a")[1] throws.
                if (uowbn)
                {
                    throw new System.IndexOutOfRangeException("index");
                }
                if (nlrkw)
                {
                    if (index != 0)
                    {
                        throw new System.IndexOutOfRangeException("index");
                    }
                    return oneItem;
                }
                return items[index];
            }
        }

        public static implicit operator ajaat<T0>(T0 oneItem) => new ajaat<T0>(oneItem);

        public static implicit operator ajaat<T0>(T0[] items)
        {
            // A null array becomes the empty value rather than an array kind, so this conversion
            // never yields a value whose jusok would read the Length of a null array.
            if (items == null)
            {
                return zeayk.dbkll<T0>();
            }
            return new ajaat<T0>(items);
        }

        public static implicit operator ajaat<T0>(twqcv<T0> itemsView) => new ajaat<T0>(itemsView.ladlc());

        /// <summary>
        /// Reads the stored field without checking kind. Converting an array value therefore gives
        /// default(T0), and the array conversion below gives null for a one-item value.
        /// </summary>
        public static explicit operator T0(ajaat<T0> oneItemOrArray) => oneItemOrArray.mqczr;

        public static explicit operator T0[](ajaat<T0> oneItemOrArray) => oneItemOrArray.zhcra;

        public static explicit operator twqcv<T0>(ajaat<T0> oneItemOrArray) => (twqcv<T0>)oneItemOrArray.zhcra;

        public bool Equals(ajaat<T0> other)
        {
            // Any two empty values are equal whatever their kind, so Empty and a zero-length array
            // compare equal. Otherwise arrays are compared by reference, not by content, along
            // with the single item and the kind.
            if (uowbn && other.uowbn)
            {
                return true;
            }
            return System.Object.Equals(items, other.items) && System.Collections.Generic.EqualityComparer<T0>.Default.Equals(oneItem, other.oneItem) && kind == other.kind;
        }

        /// <summary>
        /// Returning the struct enumerator lets foreach over this type avoid boxing; the interface
        /// versions below box it.
        /// </summary>
        public ajaat<T0>.pqdbx bdawn() => new ajaat<T0>.pqdbx(this);

        System.Collections.Generic.IEnumerator<T0> System.Collections.Generic.IEnumerable<T0>.GetEnumerator() => bdawn();

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is ajaat<T0> && Equals((ajaat<T0>)obj);
        }

        public override int GetHashCode()
        {
            // Empty values hash to 0, matching Equals, which treats all empty values as equal.
            if (uowbn)
            {
                return 0;
            }
            return ((items != null ? items.GetHashCode() : 0) * 397 ^ System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(oneItem)) * 397 ^ (byte)kind;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => bdawn();

        public struct pqdbx : System.Collections.Generic.IEnumerator<T0>, System.IDisposable, System.Collections.IEnumerator
        {
            [twiit]
            private ajaat<T0> source;
            [twiit]
            private twqcv<T0>.czoeb arrayEnumerator;
            [twiit]
            private bool finished;

            public pqdbx(ajaat<T0> source)
            {
                this.source = source;
                // Only an array value needs an inner enumerator, taken from the cuiso wrapper.
                // finished starts true for an empty value, so MoveNext returns false at once.
                arrayEnumerator = source.lxtoc ? source.cuiso.innkr() : default(twqcv<T0>.czoeb);
                finished = source.uowbn;
            }

            public void Dispose()
            {
                arrayEnumerator.Dispose();
            }

            public bool MoveNext()
            {
                if (finished)
                {
                    return false;
                }
                // A single item is reported once: the first call returns true and marks the
                // enumeration finished.
                if (source.nlrkw)
                {
                    finished = true;
                    return true;
                }
                bool moved = arrayEnumerator.MoveNext();
                finished = !moved;
                return moved;
            }

            public void Reset()
            {
                // Reset is not supported, so a new pqdbx must be created to enumerate again.
                throw new System.InvalidOperationException();
            }

            public T0 Current
            {
                get
                {
                    if (source.uowbn)
                    {
                        throw new System.InvalidOperationException();
                    }
                    if (!source.nlrkw)
                    {
                        return arrayEnumerator.Current;
                    }
                    return source.mqczr;
                }
            }

            object System.Collections.IEnumerator.Current => Current;
        }
    }
}
