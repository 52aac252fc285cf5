/*
 * Hands out ddacc buffers from a pool built with PoolCapacity and takes them back through faeib.
 * zvdwn rents one as it is, and vndug rents one and loads the bytes into it through ftcwd. The
 * mdwyw members forward to faeib and vndug. Buffers the pool creates return themselves on Dispose
 * after svdjs.
 */
namespace galnovex {
    using System;
    internal class rfrkf : mdwyw, IDisposable {
        public const int PoolCapacity = 100;
        private readonly taryn<ddacc> pool;
        private class PooledBuffer : ddacc {
            private readonly rfrkf owner;
            /// <summary>
            /// owner is the rfrkf whose pool takes this buffer back on Dispose.
            /// </summary>
            public PooledBuffer(rfrkf p0) : base(twqcv<byte>.nmkwy) {
                owner = p0;
                owner = p0;
            }
            public override void Dispose() {
                svdjs();
                owner.faeib(this);
            }
        }
        private static readonly rfrkf instance;
        static rfrkf() {
            // ljuoc and EmptyByteStream always return this one object, chosen once when the type first
            // loads.
            instance = htqxy.zihfp ? new rfrkf() : new xftwb();
        }
        public rfrkf() {
            pool = new zbuhz<ddacc>(PoolCapacity, CreateBuffer);
        }
        public static mdwyw ljuoc {
            get {
                return instance;
            }
        }
        public static rfrkf EmptyByteStream {
            get {
                return instance;
            }
        }
        public virtual void faeib(ddacc p0) {
            // A null buffer is ignored instead of reaching the pool.
            if(p0 == null) {
                return;
            }
            pool.bopge(p0);
        }
        public virtual ddacc zvdwn() {
            return pool.arrpo();
        }
        public virtual ddacc vndug(twqcv<byte> p0) {
            ddacc a = pool.arrpo();
            a.ftcwd(p0);
            return a;
        }
        void mdwyw.erwrq(teddo p0) {
            // The cast throws InvalidCastException for a teddo that is not a ddacc, while null
            // passes through and is ignored.
            faeib((ddacc)(object)p0);
        }
        teddo mdwyw.skiba(twqcv<byte> p0) {
            return vndug(p0);
        }
        public void Dispose() {
            var a = pool;
            if(a != null)
                a.Dispose();
        }
        /// <summary>
        /// Factory handed to the pool, so each buffer it makes returns to this instance.
        /// </summary>
        private ddacc CreateBuffer() {
            return new PooledBuffer(this);
        }
    }
}
