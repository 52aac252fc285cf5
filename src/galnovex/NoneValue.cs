/*
 * Supplies one shared Instance of a field-less struct that marks an empty value.
 */
using System.Diagnostics;

namespace galnovex
{
    /// <summary>
    /// Defines an empty value for an <c>Option</c>.
    /// </summary>
    [DebuggerStepThrough]
    struct NoneValue
    {
        public static readonly NoneValue Instance = new NoneValue();
    }
}
