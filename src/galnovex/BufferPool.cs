namespace galnovex {
    using System;
    /// <summary>
    /// Keeps up to PoolCapacity buffers; disposing a rented buffer returns it here instead of
    /// freeing it.
    /// </summary>
    internal class BufferPool : mdwyw, IDisposable {
        public const int PoolCapacity = 100;
        private readonly taryn<ddacc> pool;
        private class PooledBuffer : ddacc {
            private readonly BufferPool owner;
            public PooledBuffer(BufferPool p0) : base(twqcv<byte>.nmkwy) {
                owner = p0;
                owner = p0;
            }
            /// <summary>
            /// The buffer is reset before going back to the pool, so the next renter starts clean.
            /// </summary>
            public override void Dispose() {
                svdjs();
                owner.Return(this);
            }
        }
        private static readonly BufferPool instance;
        static BufferPool() {
            // Default and Instance always return this one object, chosen once when the type first
            // loads.
            instance = htqxy.zihfp ? new BufferPool() : new xftwb();
        }
        public BufferPool() {
            pool = new zbuhz<ddacc>(PoolCapacity, CreateBuffer);
        }
        public static mdwyw Default {
            get {
                return instance;
            }
        }
        public static BufferPool Instance {
            get {
                return instance;
            }
        }
        /// <summary>
        /// A null buffer is ignored, so callers may return unconditionally.
        /// </summary>
        public virtual void Return(ddacc p0) {
            if(p0 == null) {
                return;
            }
            pool.bopge(p0);
        }
        public virtual ddacc Rent() {
            return pool.arrpo();
        }
        /// <summary>
        /// Rents a buffer and loads the given bytes into it before handing it out.
        /// </summary>
        public virtual ddacc RentWith(twqcv<byte> p0) {
            ddacc a = pool.arrpo();
            a.ftcwd(p0);
            return a;
        }
        /// <summary>
        /// The cast throws if the object passed in is not a ddacc.
        /// </summary>
        void mdwyw.erwrq(teddo p0) {
            Return((ddacc)(object)p0);
        }
        teddo mdwyw.skiba(twqcv<byte> p0) {
            return RentWith(p0);
        }
        public void Dispose() {
            var a = pool;
            if(a != null)
                a.Dispose();
        }
        private ddacc CreateBuffer() {
            return new PooledBuffer(this);
        }
    }
}
