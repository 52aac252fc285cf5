namespace galnovex
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Message to be sent to client.
    /// </summary>
    internal class hriac : swaka, xtaeb, yuvyt
    {
        /// <summary>
        /// Gets negotiated TLS protocol parameters.
        /// </summary>
        private rhmoy<vnjnr> tlsParameters;

        /// <summary>
        /// The owner of the message.
        /// </summary>
        private taryn<hriac> owner;

        /// <summary>
        /// Dirty flag that should indicate the message cannot be reused.
        /// </summary>
        private volatile bool isDirty;

        /// <summary>
        /// Set from the negotiated parameters in qlydc, or to tlfzp when there are none.
        /// </summary>
        private rhmoy<qphye> signature;

        private tfblb protocol;

        /// <summary>
        /// effective application data to be sent inside the TSLPlaintext structure.
        /// </summary>
        private twqcv<byte> payload;

        private ckebz sendData;

        /// <summary>
        /// Already initialised message constructor.
        /// </summary>
        public hriac(ckebz sendDataInfo, int maximumFragmentLength, long protectedBytes, rhmoy<vnjnr> parameters, fifjs<int> completion, System.Threading.CancellationToken token, CancellationTokenSource tokenSource, int maximumPlaintextSize) : base(qltvh.heitg, sendDataInfo.egknk, completion, maximumFragmentLength, protectedBytes, token, tokenSource, maximumPlaintextSize)
        {
            // All setup goes through qlydc so a new message and a pooled reused message get the
            // same initialization; the owner is null here.
            this.qlydc(sendDataInfo, maximumFragmentLength, protectedBytes, parameters, completion, token, tokenSource, maximumPlaintextSize, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="hriac"/> class.
        /// </summary>
        protected hriac() { }

        /// <summary>
        /// Gets the type of protocol message.
        /// </summary>
        public idujr xuroj
        {
            get { return this.eydha.zoysl; }
        }

        public rhmoy<object> gcggm { get { return this.eydha.qmguq; } }
        /// <summary>
        /// Gets signature of handshake messages.
        /// </summary>
        public rhmoy<qphye> yvcka
        {
            get { return this.signature; }
            private set { this.signature = value; }
        }
        /// <summary>
        /// Gets negotiated protocol parameters.
        /// </summary>
        public tfblb ghdlh
        {
            get { return this.protocol; }
            private set { this.protocol = value; }
        }
        /// <summary>
        /// Gets or sets the upper layer payload.
        /// </summary>
        public twqcv<byte> zoeep
        {
            get { return this.payload; }
            private set { this.payload = value; }
        }
        /// <summary>
        /// Gets the actual data to be written.
        /// </summary>
        public ckebz eydha
        {
            get { return this.sendData; }
            private set { this.sendData = value; }
        }

        /// <summary>
        /// Releases the TLS parameters held by this message.
        /// </summary>
        /// <remarks>
        /// Allow for derived types to add their own return ownership logic.
        /// </remarks>
        public virtual void nxatl()
        {
            // Nothing is released when parameters are absent (NoValue) or when xaqyg is set.
            var current = this.tlsParameters;
            if (current.NoValue)
                return;
            var parameters = current.Value();
            if (parameters.xaqyg)
                return;
            // The parameters stay in use by later records until the channel replaces them; only
            // a message marked dirty (salaz: replaced while it was pending) releases their owner.
            if (this.isDirty)
                parameters.xhkkx().Dispose();
        }
        public virtual hriac errpu(twqcv<byte> data)
        {
            this.zoeep = data;
            return this;
        }
        public virtual void salaz()
        {
            this.isDirty = true;
        }
        public void qlydc(ckebz sendDataInfo, int maximumFragmentLength, long protectedBytes, rhmoy<vnjnr> parameters, fifjs<int> completion, CancellationToken token, CancellationTokenSource tokenSource, int maximumPlaintextSize, taryn<hriac> messageOwner)
        {
            // Checked before the base reset so an invalid call leaves the message's previous state
            // untouched.
            if (sendDataInfo == null) throw new ArgumentNullException("sendDataInfo");

            this.tczgk(qltvh.heitg, sendDataInfo.egknk, completion, maximumFragmentLength, protectedBytes, token, tokenSource, maximumPlaintextSize);

            this.eydha = sendDataInfo;

            this.tlsParameters = parameters;

            if (parameters.HasValue)
            {
                var negotiated = parameters.Value();
                this.yvcka = negotiated.mknfh;
                this.ghdlh = negotiated.ssbmr;
            }
            else
            {
                this.yvcka = rhmoy<qphye>.tlfzp;
                this.ghdlh = pdexh.btruh;
            }

            // Each reuse starts clean; only salaz sets the flag again.
            this.isDirty = false;

            this.owner = messageOwner;
        }

        protected override void nyykd()
        {
            // The parameters are released first, even when htqxy.gdzcc causes the buffer steps to
            // be skipped.
            this.nxatl();
            if (!htqxy.gdzcc) return;
            // Only application data have additional and usefull buffer that needs return ownership
            if (this.xuroj == idujr.nqlwy)
                if (this.eydha.qmguq.HasValue)
                    (this.eydha.qmguq.Value() as qcgpq).Dispose();
            hdzdt.xyckz(this.zoeep);
            this.cgphp();
        }

        protected override void cgdxt()
        {
            // Only the payload is cleared; the send data and parameters are replaced in the next
            // qlydc.
            this.zoeep = twqcv<byte>.nmkwy;
        }

        System.Threading.Tasks.Task yuvyt.flznx(qinkx visitor) { return visitor.zsybx(this); }
        hriac xtaeb.mewcf
        {
            get { return this; }
        }

        int xtaeb.fbpoy
        {
            get { return this.izgkn.Length; }
        }

        public static hriac vmbcu()
        {
            return new hriac();
        }
    }
}
