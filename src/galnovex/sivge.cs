/*
 * Pairs a stored session ticket with an early-data key schedule and exposes the hash algorithm the
 * ticket requires. The constructor rejects nulls and any schedule whose gmxzy is not EarlyData, so
 * every instance holds both parts. jhoox disposes the schedule returned by xhkkx(), so the
 * underlying jflez is released even when vrkqd is a non-owning view.
 */
using galnovex;
using System;

namespace galnovex
{
    internal sealed class sivge
    {
        private zqoqt sessionTicket;

        private vnjnr keyScheduleResult;

        public sivge(zqoqt sessionTicket, vnjnr keyScheduleResult)
        {
            if (sessionTicket == null)
            {
                throw new ArgumentNullException("sessionTicket");
            }
            if (keyScheduleResult == null)
            {
                throw new ArgumentNullException("keyScheduleResult");
            }
            if (keyScheduleResult.gmxzy != Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.EarlyData)
            {
                throw new ArgumentException("keyScheduleResult");
            }
            qhmoq = sessionTicket;
            vrkqd = keyScheduleResult;
        }

        public zqoqt qhmoq
        {
            get => sessionTicket;
            private set => sessionTicket = value;
        }

        /// <summary>
        /// Read from the ticket's vklrl.ypcji, so it always follows the ticket and not the key
        /// schedule.
        /// </summary>
        public Rebex.Security.Cryptography.HashingAlgorithmId daisz => qhmoq.vklrl.ypcji;

        public vnjnr vrkqd
        {
            get => keyScheduleResult;
            private set => keyScheduleResult = value;
        }

        public void jhoox()
        {
            vrkqd.xhkkx().Dispose();
        }

        public override string ToString()
        {
            return vsbil.qxubk("PskTicketWithKeySchedule: RequiredHashAlgorithmId: {0}, SessionTicket: {1}", daisz, qhmoq);
        }
    }
}
