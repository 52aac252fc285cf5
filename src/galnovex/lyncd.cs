namespace galnovex
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;
    using Rebex.Net.Tls13.CryptoServices.KeySchedule;

    /// <summary>
    /// TLS record holding parsed messages.
    /// </summary>
    internal class lyncd : swaka, fvbxk, yuvyt
    {
        /// <summary>
        /// Initial capacity of the message and alert lists.
        /// </summary>
        private const int DefaultCapacity = 8;

        /// <summary>
        /// Gets enumerable collection of parsed TLS message objects stored inside the record.
        /// </summary>
        private List<nfyxl> messages;

        /// <summary>
        /// <see langword="true"/> to allow for empty records.
        /// </summary>
        private bool allowEmpty;

        /// <summary>
        /// Set only through iqhtv; the public constructor passes null, so a record built that way
        /// has no owner.
        /// </summary>
        private taryn<lyncd> owner;

        /// <summary>
        /// Gets collection of alerts.
        /// </summary>
        private List<lygyn> alerts;

        /// <summary>
        /// Gets negotiated TLS parameters or <see langword="null"/> when no parameters were negotiated yet.
        /// </summary>
        private rhmoy<yguvg> negotiatedParameters;

        /// <summary>
        /// Falls back to pdexh.btruh when no TLS parameters are present.
        /// </summary>
        private rvwbu protocol;

        /// <summary>
        /// Reset to null on each iqhtv, so a limit never carries over to a reused record.
        /// </summary>
        private int? messageLimit;

        /// <summary>
        /// Creates and initializes a new record.
        /// </summary>
        /// <param name="data">The data array segment.</param>
        /// <param name="maximumFragmentLength">A maximum fragment length parameter of the TLSPlaintext record.</param>
        /// <param name="protectedBytes">A protected bytes parameter of the TLSPlaintext record.</param>
        /// <param name="tlsParameters">A TLS parameters.</param>
        /// <param name="completion">The completion of the TLS message.</param>
        /// <param name="token">A cancellation token of the TLS message.</param>
        /// <param name="tokenSource">The handle for shared cancellation token source, default is <see langword="null"/>.</param>
        /// <param name="maximumPlaintextSize">The maximum plaintext message size buffer, default is -1 for unused.</param>
        /// <param name="allowEmptyRecords">If <see langword="true"/> the TLS message can contain empty records.</param>
        public lyncd(twqcv<byte> data, int maximumFragmentLength, long protectedBytes, rhmoy<vnjnr> tlsParameters, fifjs<int> completion, CancellationToken token, CancellationTokenSource tokenSource, int maximumPlaintextSize, bool allowEmptyRecords) : base(qltvh.kuaom, data, completion, maximumFragmentLength, protectedBytes, token, tokenSource, maximumPlaintextSize)
        {
            // All field setup goes through iqhtv so a new record and a reused record start from
            // the same state.
            this.iqhtv(data, maximumFragmentLength, protectedBytes, tlsParameters, completion, token, tokenSource, maximumPlaintextSize, allowEmptyRecords, null);
        }

        /// <summary>
        /// Leaves the lists null; such an instance must go through iqhtv before any member that
        /// touches messages is used.
        /// </summary>
        protected lyncd() { }
        /// <summary>
        /// Gets negotiated TLS parameters if any have been negotiated yet.
        /// </summary>
        public rhmoy<yguvg> udiud
        {
            get { return this.negotiatedParameters; }
            private set { this.negotiatedParameters = value; }
        }

        public rvwbu bbtkl
        {
            get { return this.protocol; }
            private set { this.protocol = value; }
        }

        /// <summary>
        /// Gets or sets the limit of the number of messages applied by <see cref="swpen"/>.
        /// </summary>
        /// <value>
        /// When <see langword="null"/> or the value is equal or less then 0,
        /// the limit is ignored. The default is <see langword="null"/>.
        /// </value>
        public int? uypsd
        {
            get { return this.messageLimit; }
            set { this.messageLimit = value; }
        }
        
        /// <summary>
        /// Gets enumerable collection of parsed TLS message objects stored inside the record.
        /// </summary>
        public IEnumerable<nfyxl> wolre
        {
            get { return this.messages; }
        }

        /// <summary>
        /// Gets total count of parsed TLS messages.
        /// </summary>
        public int jfhig
        {
            get { return this.messages.Count; }
        }

        /// <summary>
        /// Returns <see langword="true"/> if the record holds messages
        /// and all of them are complete.
        /// </summary>
        public bool znpls
        {
            // An empty record counts as not complete, so a reused record never looks finished
            // before anything was parsed.
            get {
                if (this.messages.Count == 0)
                    return false;
                return this.messages.All(_ => _.buovj == mvaww.rqqst);
            }
        }

        /// <summary>
        /// Gets whether any message holds remaining data.
        /// </summary>
        public bool fmhwn
        {
            // True when either remaining-data segment of any message has a positive count.
            get { return this.messages.Any(_ => _.tslzd.Length > 0 || _.vuoir.Length > 0); }
        }

        /// <summary>
        /// True only when parameters were present, saqmk is dkeav and the key schedule is Handshake
        /// or HandshakeLimited.
        /// </summary>
        public bool gcxgx { get; private set; }
        /// <summary>
        /// Adds the specified message to a message list.
        /// </summary>
        /// <param name="message">The message to be added.</param>
        public void kzzou(nfyxl message)
        {
            this.messages.Add(message);
        }

        /// <summary>
        /// Applies the limit of the number of messages set on this instance
        /// to the specified limit of the number of messages returned by
        /// the record, and returns the final number of messages to return.
        /// </summary>
        /// <param name="count">The limit of the number of messages returned by the record.</param>
        public int swpen(int count)
        {
            // A positive own limit caps the given count; for example a limit of 5 with count 2
            // returns 2, a limit of 1 with count 2 returns 1, and a limit of 0 with count 2
            // returns 2.
            var limit = this.uypsd;
            if (limit != null && limit > 0)
                return System.Math.Min(this.uypsd.Value, count);
            return count;
        }

        /// <summary>
        /// Cleans up the record so that it can be used again
        /// and initializes it with the specified values.
        /// </summary>
        /// <param name="data">The data array segment.</param>
        /// <param name="maximumFragmentLength">A maximum fragment length parameter of the TLSPlaintext record.</param>
        /// <param name="protectedBytes">A protected bytes parameter of the TLSPlaintext record.</param>
        /// <param name="tlsParameters">A TLS parameters.</param>
        /// <param name="completion">The completion of the TLS message.</param>
        /// <param name="token">A cancellation token of the TLS message.</param>
        /// <param name="tokenSource">The handle for shared cancellation token source, default is <see langword="null"/>.</param>
        /// <param name="maximumPlaintextSize">The maximum plaintext message size buffer, default is -1 for unused.</param>
        /// <param name="allowEmptyRecords">If <see langword="true"/> the TLS message can contain empty records.</param>
        /// <param name="recordOwner">The owner of the record.</param>
        public void iqhtv(twqcv<byte> data, int maximumFragmentLength, long protectedBytes, rhmoy<vnjnr> tlsParameters, fifjs<int> completion, CancellationToken token, CancellationTokenSource tokenSource, int maximumPlaintextSize, bool allowEmptyRecords, taryn<lyncd> recordOwner)
        {
            // The base reset runs first so the record's buffer and completion are replaced before
            // the parsed state below is rebuilt.
            this.tczgk(qltvh.kuaom, data, completion, maximumFragmentLength, protectedBytes, token, tokenSource, maximumPlaintextSize);

            if (tlsParameters.HasValue)
            {
                var parameters = tlsParameters.Value();
                this.udiud = parameters.derhq;
                this.bbtkl = parameters.ssbmr;
                this.gcxgx = parameters.saqmk == ectur.dkeav && (parameters.gmxzy == KeyScheduleType.Handshake || parameters.gmxzy == KeyScheduleType.HandshakeLimited);
            }
            else
            {
                this.udiud = rhmoy<yguvg>.tlfzp;
                this.bbtkl = pdexh.btruh;
                this.gcxgx = false;
            }

            // Existing lists are cleared instead of reallocated so a reused record keeps its
            // capacity.
            if (this.messages != null)
            {
                this.messages.Clear();
            }
            else
            {
                this.messages = new List<nfyxl>(lyncd.DefaultCapacity);
            }
            if (this.alerts != null)
            {
                this.alerts.Clear();
            }
            else
            {
                this.alerts = new List<lygyn>(lyncd.DefaultCapacity);
            }
            this.uypsd = default(int?);

            this.allowEmpty = allowEmptyRecords;

            // A null owner is allowed; the public constructor passes it.
            this.owner = recordOwner;
        }

        protected override void cgdxt()
        {
            this.messages.Clear();
            this.alerts.Clear();
        }

        protected override void nyykd()
        {
            try
            {
                // When htqxy.gdzcc is false the buffer step is skipped, but the finally block
                // still runs cgphp.
                if (!htqxy.gdzcc) return;
                var count = this.jfhig;
                if (this.znpls || count == 0)
                    return;
                // Only a single incomplete message that is not of type nqlwy has its remaining
                // segment passed to hdzdt.xyckz; records with several messages skip it.
                var first = this.wolre.First();
                if (count != 1)
                    return;
                if (first.lyxka == idujr.nqlwy)
                    return;
                hdzdt.xyckz(first.vuoir);
            }
            finally
            {
                this.cgphp();
            }
        }

        System.Threading.Tasks.Task yuvyt.flznx(qinkx visitor) { return visitor.xgjov(this); }
        swaka fvbxk.qheoq
        {
            get { return this; }
        }

        idujr fvbxk.eizpm
        {
            get
            {
                // An empty record reports hnzap as its content type.
                var last = this.messages.LastOrDefault();
                if (last != null)
                    return last.lyxka;
                return idujr.hnzap;
            }
        }

        lyncd fvbxk.llpci
        {
            get { return this; }
        }

        bool fvbxk.ryzjm
        {
            get { return this.znpls; }
        }

        public twqcv<byte> lruox
        {
            get {
                // Throws on an empty record because Last is used; callers must ensure at least one
                // message. Only an incomplete ckfrg message yields its partial data; every other
                // case gives the empty segment.
                var last = this.messages.Last();
                if (last.lyxka != idujr.ckfrg)
                    return twqcv<byte>.nmkwy;
                if (last.buovj != mvaww.ngaii)
                    return last.rxocg;
                return twqcv<byte>.nmkwy;
            }
        }

        List<lygyn> fvbxk.fglpa
        {
            get { return this.alerts; }
        }

        /// <summary>
        /// Gets if the written message can be considered an empty record.
        /// </summary>
        public bool iecoi
        {
            get
            {
                // With no messages the answer depends only on the allowEmpty flag given to iqhtv.
                if (this.messages.Count == 0)
                    return this.allowEmpty;
                return !this.messages[this.messages.Count - 1].tslzd.uvgli;
            }
        }

        public static lyncd gcbtt()
        {
            return new lyncd();
        }
    }
}
