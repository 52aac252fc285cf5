namespace galnovex
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Message that sends its content through a function.
    /// </summary>
    internal class hzgie : uctsf, yuvyt
    {
        /// <summary>
        /// Value passed to the completion once sending succeeded.
        /// </summary>
        private const int CompletedValue = -1;
        private Func<Task> sendFunc;
        private fifjs<int> completionSource;

        /// <summary>
        /// Creates a new instance of the message.
        /// </summary>
        /// <param name="func">Is the function for sending the contents of the message.</param>
        /// <param name="completion">Is signalled when the contents of the message have been sent.</param>
        public hzgie(Func<Task> func, fifjs<int> completion)
        {
            // A null completion is accepted, but drhnz then fails when it signals.
            if (func == null)
                throw new ArgumentNullException("func");
            this.njeem = func;
            this.wcojk = completion;
        }

        /// <summary>
        /// Creates a new instance of the message.
        /// </summary>
        /// <param name="func">Is the function for sending the contents of the message.</param>
        public hzgie(Func<Task> func) : this(func, new fifjs<int>()) { }

        /// <summary>
        /// Is the function for sending the contents of the message.
        /// </summary>
        private Func<Task> njeem
        {
            get { return this.sendFunc; }
            set { this.sendFunc = value; }
        }

        public vmwjr upbyz { get { return vmwjr.grdvq; } }

        /// <summary>
        /// Is signalled when the contents of the message have been sent.
        /// </summary>
        public fifjs<int> wcojk
        {
            get { return this.completionSource; }
            private set { this.completionSource = value; }
        }
        /// <summary>
        /// Sends the contents of this message.
        /// </summary>
        public async Task drhnz()
        {
            try
            {
                // The completion is signalled only after the send function finishes, so waiters
                // never see success before the data went out.
                await this.njeem().ConfigureAwait(false);
                this.wcojk.bwsdw(hzgie.CompletedValue);
            }
            catch (Exception ex)
            {
                // A failure is reported both to the completion and to the caller of drhnz.
                this.wcojk.wbgyt(ex);
                throw;
            }
        }

        public void cmrqj() { }
        public evwxl spwqo() { return uupjv.uogdj; }
        public virtual System.Threading.Tasks.Task flznx(qinkx visitor) { return visitor.teefs(this); }
        /// <summary>
        /// Lets a bare send function be used where this message is expected; null throws just as
        /// the constructor does.
        /// </summary>
        public static implicit operator hzgie(Func<Task> func)
        {
            if (func == null)
                throw new ArgumentNullException("func");
            return new hzgie(func);
        }
    }
}
