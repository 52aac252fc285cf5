/*
 * Provides an fplsy<T0> implementation that can fill a place where the interface is required but
 * refuses every call: both of its members throw InvalidOperationException carrying the shared
 * ErrorMessage.
 */
using System;
using Rebex;

namespace galnovex
{
    internal struct NullStorageAllocator<T0> : fplsy<T0>
    {
        public const string ErrorMessage = "NullStorageAllocator is a 'placeholder' allocator and cannot allocate/deallocate memory.";

        public hgqze<T0> nuxkx(int p0)
        {
            throw new System.InvalidOperationException(ErrorMessage);
        }

        public void easvl(hgqze<T0> p0)
        {
            throw new System.InvalidOperationException(ErrorMessage);
        }
    }
}
