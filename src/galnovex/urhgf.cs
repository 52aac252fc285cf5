/*
 * Base decorator for ticket services: every operation is passed unchanged to the wrapped epura,
 * and subclasses override the virtual members to add behavior around the inner call. Disposal runs
 * the jzbkx hook first and only then disposes the wrapped service, so overrides of jzbkx can still
 * use it.
 */
using System;
using System.Collections.Concurrent;

namespace galnovex
{
    internal abstract class urhgf : epura, pmtqv, cdokd, IDisposable
    {
        private readonly epura inner;

        protected urhgf(epura serverPskServiceImpl)
        {
            if (serverPskServiceImpl == null)
            {
                throw new ArgumentNullException("serverPskServiceImpl");
            }
            inner = serverPskServiceImpl;
        }

        public virtual zqoqt ivhyy(dblte ticketInfo, vnjnr keySchedule, onnoh sessionData)
        {
            return inner.ivhyy(ticketInfo, keySchedule, sessionData);
        }

        public virtual ajaat<sivge> qjvou(ajaat<zqoqt> tickets, twqcv<byte> data, pdexh context)
        {
            return inner.qjvou(tickets, data, context);
        }

        public virtual zqoqt bjlps(onnoh sessionData, vnjnr keySchedule)
        {
            return inner.bjlps(sessionData, keySchedule);
        }

        public virtual zqoqt trsdo(onnoh sessionData, vnjnr keySchedule, hxnvj storeMode)
        {
            return inner.trsdo(sessionData, keySchedule, storeMode);
        }

        public virtual rhmoy<zqoqt> cxzhv(twqcv<byte> ticketId)
        {
            return inner.cxzhv(ticketId);
        }

        /// <summary>
        /// Not virtual, so subclasses cannot intercept this lookup; it always reaches the wrapped
        /// service.
        /// </summary>
        public rhmoy<zqoqt> hoyuk(twqcv<byte> ticketId)
        {
            return inner.hoyuk(ticketId);
        }

        public virtual ConcurrentDictionary<Guid, zqoqt> iyvhz => inner.iyvhz;

        public void Dispose()
        {
            jzbkx(true);
            inner.Dispose();
        }

        /// <summary>
        /// Empty by default. Dispose calls it with true before it disposes the wrapped service.
        /// </summary>
        protected virtual void jzbkx(bool disposing)
        {
        }
    }
}
