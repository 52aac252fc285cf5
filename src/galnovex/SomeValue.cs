/*
 * Holds a non-null value: the constructor refuses null, and the Value getter guards against a
 * default instance that never ran the constructor.
 */
using System;
using System.Diagnostics;

namespace galnovex
{
    /// <summary>
    /// An optional instance of a type that holds a value.
    /// </summary>
    /// <typeparam name="T">Type of the value</typeparam>
    [DebuggerStepThrough]
    struct SomeValue<T>
    {
        const string NotInitializedMessage = "Some is not initialized!";
        readonly T content;

        public SomeValue(T value)
            : this()
        {
            if ((object) value == null) throw new ArgumentNullException(nameof(value));
            content = value;
        }


        public
            T Value
        {
            get
            {
                // default(SomeValue<T>) leaves content at its default, so a reference T throws
                // here, while a value type such as int returns its default 0 instead.
                if ((object) content
                    ==
                    null
                    )
                    throw new
                        InvalidOperationException(
                        NotInitializedMessage);
                return
                    content;
            }
        }
    }
}
