/*
 * Exception type with the three standard constructors and no members or behavior of its own.
 */
using System;

namespace galnovex
{
    internal class ContextScopeException : Exception
    {
        public ContextScopeException()
        {
        }

        public ContextScopeException(string message)
            : base(message)
        {
        }

        public ContextScopeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
