namespace galnovex
{
    using System;
    using System.Linq;

    /// <summary>
    /// Holds data to be sent from messages.
    /// </summary>
    internal class ckebz
    {
        private bool returnOwnership;
        private twqcv<byte> buffer;
        private idujr contentType;
        private rhmoy<object> senderContext;
        /// <summary>
        /// The array segment is converted to twqcv here; no context and no ownership return are
        /// used.
        /// </summary>
        public ckebz(System.ArraySegment<byte> data, idujr type) : this(data, type, rhmoy<object>.tlfzp, false) { }
        public ckebz(twqcv<byte> data, idujr type, rhmoy<object> context) : this(data, type, context, false) { }
        /// <summary>
        /// Every constructor ends here; only this overload can turn on receiveOwnership, the others
        /// pass false.
        /// </summary>
        public ckebz(twqcv<byte> data, idujr type, rhmoy<object> context, bool receiveOwnership)
        {
            this.egknk = data;
            this.zoysl = type;
            this.qmguq = context;
            // All properties have private setters, so the send data does not change after
            // construction.
            this.wrftd = receiveOwnership;
        }
        /// <summary>
        /// Gets or set a flag that controlls whether return ownership should be received.
        /// </summary>
        public bool wrftd
        {
            get { return this.returnOwnership; }
            private set { this.returnOwnership = value; }
        }
        /// <summary>
        /// Gets a buffer of data to be sent.
        /// </summary>
        public twqcv<byte> egknk
        {
            get { return this.buffer; }
            private set { this.buffer = value; }
        }
        /// <summary>
        /// Gets content type of the record that contains the data to be sent.
        /// </summary>
        public idujr zoysl
        {
            get { return this.contentType; }
            private set { this.contentType = value; }
        }
        /// <summary>
        /// Gets a sender context for cases when message contents can be reused.
        /// </summary>
        public rhmoy<object> qmguq
        {
            get { return this.senderContext; }
            private set { this.senderContext = value; }
        }
    }
}
