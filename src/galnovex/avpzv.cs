/*
 * Issues TLS 1.3 resumption tickets and keeps them in a thread-safe dictionary keyed by ticket
 * GUID. trsdo builds the ticket parameters (a random age-add value, a counter-based nonce, a fresh
 * GUID id and a lifetime). It hands ticket creation to the cdokd service and stores the result
 * only when the store mode allows it. Lookups turn a 16-byte id back into a GUID: cxzhv removes
 * the ticket so it is consumed once, while hoyuk reads through apygb.zpmnc without calling
 * TryRemove. Disposal disposes the wrapped ticket service, and after that the members that check
 * the flag throw.
 */
using System;
using System.Threading;

namespace galnovex
{
    internal class avpzv : epura, pmtqv, cdokd, IDisposable
    {
        /// <summary>
        /// Default and largest ticket lifetime in seconds, used by trsdo.
        /// </summary>
        public const uint bkzde = 3600u;

        private const uint ExpiredLifetime = 0u;

        /// <summary>
        /// Length in bytes of a GUID from ToByteArray. Ids of any other length are turned away
        /// before the Guid constructor, which would throw on them.
        /// </summary>
        public const int upmda = 16;

        private bool disposed;

        private readonly cdokd ticketService;

        private readonly tjbis randomGenerator;

        private readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, zqoqt> tickets;

        /// <summary>
        /// Shared across threads and changed only through Interlocked.Increment, so concurrent
        /// calls get distinct nonces.
        /// </summary>
        private int ticketCounter;

        public avpzv(cdokd pskSessionTicketService, tjbis randomBytesGenerator)
        {
            if (pskSessionTicketService == null)
            {
                throw new ArgumentNullException("pskSessionTicketService");
            }
            if (randomBytesGenerator == null)
            {
                throw new ArgumentNullException("randomBytesGenerator");
            }
            ticketService = pskSessionTicketService;
            randomGenerator = randomBytesGenerator;
            tickets = new System.Collections.Concurrent.ConcurrentDictionary<Guid, zqoqt>();
            ticketCounter = 0;
            disposed = false;
        }

        public virtual System.Collections.Concurrent.ConcurrentDictionary<Guid, zqoqt> iyvhz
        {
            get
            {
                ThrowIfDisposed();
                return tickets;
            }
        }

        public virtual zqoqt ivhyy(dblte ticketInfo, vnjnr keySchedule, onnoh sessionData)
        {
            ThrowIfDisposed();
            return ticketService.ivhyy(ticketInfo, keySchedule, sessionData);
        }

        public virtual ajaat<sivge> qjvou(ajaat<zqoqt> candidates, twqcv<byte> data, pdexh context)
        {
            ThrowIfDisposed();
            return ticketService.qjvou(candidates, data, context);
        }

        public zqoqt bjlps(onnoh tlsOriginalSessionData, vnjnr keySchedule)
        {
            return trsdo(tlsOriginalSessionData, keySchedule, hxnvj.hkojh);
        }

        public virtual zqoqt trsdo(onnoh tlsOriginalSessionData, vnjnr keySchedule, hxnvj storeMode)
        {
            ThrowIfDisposed();
            if (tlsOriginalSessionData == null)
            {
                throw new ArgumentNullException("tlsOriginalSessionData");
            }
            if (keySchedule == null)
            {
                throw new ArgumentNullException("keySchedule");
            }

            uint ticketAgeAdd = randomGenerator.ontuz();
            // The first ticket gets counter value 1, serialized by BitConverter as 4 bytes in the
            // machine's byte order.
            byte[] nonce = BitConverter.GetBytes(Interlocked.Increment(ref ticketCounter));
            Guid ticketId = System.Guid.NewGuid();
            uint lifetime = bkzde;
            if (tlsOriginalSessionData.dnixc.HasValue)
            {
                // The lifetime shrinks by the original ticket's age in seconds. With an age of 600
                // seconds the new lifetime is 3600 - 600 = 3000. At 3600 or more it becomes
                // ExpiredLifetime (0), which also keeps the uint cast from seeing a negative
                // value.
                var ticketAge = tlsOriginalSessionData.dnixc.Value().phdxb;
                double ticketAgeSeconds = ticketAge.TotalSeconds;
                lifetime = ticketAgeSeconds >= (double)bkzde ? ExpiredLifetime : (uint)((double)bkzde - ticketAgeSeconds);
            }
            dblte ticketInfo = new dblte(lifetime, ticketAgeAdd, nonce, ticketId.ToByteArray());
            zqoqt ticket = ivhyy(ticketInfo, keySchedule, tlsOriginalSessionData);
            if (pihuy.cpfxw(storeMode))
            {
                // TryAdd under a freshly generated GUID; the ticket is returned whether or not the
                // add succeeds.
                tickets.TryAdd(ticketId, ticket);
            }
            return ticket;
        }

        public virtual rhmoy<zqoqt> cxzhv(twqcv<byte> ticketId)
        {
            ThrowIfDisposed();
            if (ticketId.vczol != upmda)
            {
                return rhmoy<zqoqt>.tlfzp;
            }
            Guid key = new System.Guid(ticketId.ladlc());
            // Removal makes the ticket single-use. When no entry exists, the out value is null,
            // and that is what gets returned.
            tickets.TryRemove(key, out zqoqt value);
            return value;
        }

        public virtual rhmoy<zqoqt> hoyuk(twqcv<byte> ticketId)
        {
            ThrowIfDisposed();
            if (ticketId.vczol != upmda)
            {
                return rhmoy<zqoqt>.tlfzp;
            }
            Guid guid = new System.Guid(ticketId.ladlc());
            return apygb.zpmnc(tickets, guid);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                pappb(true);
                disposed = true;
            }
        }

        protected virtual void pappb(bool disposing)
        {
            ticketService.Dispose();
        }

        private void ThrowIfDisposed()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }
    }
}
