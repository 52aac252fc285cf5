/*
 * Event data for a transfer's progress: the constructor fixes a transferred count, a total and an
 * rqdac value, and the private setters keep all three unchanged for handlers afterwards.
 */
namespace galnovex
{
    using System;

    internal class TransferEventArgs : EventArgs
    {
        private long transferred;
        private long total;
        private rqdac state;

        public long Transferred
        {
            get
            {
                return this.transferred;
            }

            private set
            {
                this.transferred = value;
            }
        }

        public long Total
        {
            get
            {
                return this.total;
            }

            private set
            {
                this.total = value;
            }
        }

        public rqdac State
        {
            get
            {
                return this.state;
            }

            private set
            {
                this.state = value;
            }
        }
        
        /// <summary>
        /// Neither count is checked against the other, so handlers receive the values exactly as
        /// passed, including a transferred count larger than the total.
        /// </summary>
        public TransferEventArgs(long transferred, long total, rqdac state)
        {
            this.Transferred = transferred;
            this.Total = total;
            this.State = state;
        }
    }
}
