using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
    /// <summary>
    /// Outgoing-data item whose entries collect in fglpa until the item is written.
    /// </summary>
    class DeferredWriter : swaka, fvbxk, yuvyt
    {
        public DeferredWriter(twqcv<byte> data, int offset, long length, CancellationTokenSource cancellationSource)
            : base(qltvh.eaokf, data, offset, length, cancellationSource)
        {
            // Both constructors create the list, so fglpa is never null.
            pendingItems = new List<lygyn>();
        }

        public DeferredWriter(twqcv<byte> data, fifjs<int> completion, int offset, int length, CancellationToken cancellationToken, CancellationTokenSource cancellationSource)
            : base(qltvh.eaokf, data, completion, offset, length, cancellationToken, cancellationSource, -1)
        {
            pendingItems = new List<lygyn>();
        }

        /// <summary>
        /// Dispatch passes this item back to the visitor argument, which decides how to write it.
        /// </summary>
        Task yuvyt.flznx(qinkx p0)
        {
            return p0.xgjov(this);
        }

        swaka fvbxk.qheoq
        {
            get { return this; }
        }

        idujr fvbxk.eizpm
        {
            get { return idujr.nqlwy; }
        }

        /// <summary>
        /// This item always reports no attached value, false for the flag and an empty byte
        /// sequence.
        /// </summary>
        lyncd fvbxk.llpci
        {
            get { return null; }
        }

        bool fvbxk.ryzjm
        {
            get { return false; }
        }

        twqcv<byte> fvbxk.lruox
        {
            get { return twqcv<byte>.nmkwy; }
        }

        /// <summary>
        /// Returns the live list, so callers add entries directly to it rather than to a copy.
        /// </summary>
        List<lygyn> fvbxk.fglpa
        {
            get { return pendingItems; }
        }

        private readonly List<lygyn> pendingItems;
    }
}
