/*
 * The name of an elliptic curve a key-exchange group is built on, as the key classes take it.
 */
using System;

namespace galnovex
{
    internal struct ywdzg
    {
        private readonly string name;

        public ywdzg(string curveName)
        {
            if (string.IsNullOrEmpty(curveName))
            {
                throw new ArgumentException("curveName");
            }
            name = curveName;
        }

        public static explicit operator string(ywdzg @this)
        {
            return @this.name;
        }
    }
}
