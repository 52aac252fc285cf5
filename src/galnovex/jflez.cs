/*
 * Concrete key schedule holding the primary and secondary keys, their pending successors, the
 * schedule secrets, the hash algorithm, cipher suite, role, an options object and an optional
 * related schedule. Every getter throws once the schedule is disposed. Disposal always releases
 * the pending keys, the secrets and the options. It releases the primary and secondary keys only
 * while this schedule still owns them, and gkewk and pjuuc give up that ownership. isiol hands out
 * a NonOwningView that forwards everything but ignores Dispose, while xhkkx on either one returns
 * the real schedule.
 */
using Rebex.Net.Tls13;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using Rebex.Security.Cryptography;
using System;

namespace galnovex
{
    internal sealed class jflez : vnjnr
    {
        private readonly StandardCipherSuite cipherSuite;

        [twiit]
        private rhmoy<yguvg> secondaryKey;

        [twiit]
        private rhmoy<qphye> primaryKey;

        private readonly ectur endPointRole;

        private readonly HashingAlgorithmId hashAlgorithm;

        [twiit]
        private rhmoy<yguvg> pendingSecondaryKey;

        [twiit]
        private rhmoy<qphye> pendingPrimaryKey;

        private readonly pdexh context;

        private readonly KeyScheduleType scheduleType;

        private readonly udiqn scheduleSecrets;

        [twiit]
        private rhmoy<vnjnr> relatedSchedule;

        private bool ownsPrimaryKey;

        private bool ownsSecondaryKey;

        /// <summary>
        /// Creates a schedule whose pending keys are set to tlfzp and whose related schedule is
        /// built from a null vnjnr.
        /// </summary>
        public jflez(ectur role, KeyScheduleType type, rhmoy<qphye> primary, rhmoy<yguvg> secondary, udiqn secrets, HashingAlgorithmId hashAlgorithmId, StandardCipherSuite suite, pdexh options = null)
            : this(role, type, primary, secondary, rhmoy<qphye>.tlfzp, rhmoy<yguvg>.tlfzp, secrets, hashAlgorithmId, suite, (vnjnr)null, options)
        {
        }

        public jflez(ectur role, KeyScheduleType type, rhmoy<qphye> primary, rhmoy<yguvg> secondary, rhmoy<qphye> pendingPrimary, rhmoy<yguvg> pendingSecondary, udiqn secrets, HashingAlgorithmId hashAlgorithmId, StandardCipherSuite suite, rhmoy<vnjnr> related, pdexh options = null)
        {
            if (secrets == null)
            {
                throw new ArgumentNullException("secrets");
            }
            // None is the only schedule type rejected here; sivge also requires EarlyData.
            if (type == KeyScheduleType.None)
            {
                throw new ArgumentException("type");
            }
            endPointRole = role;
            scheduleType = type;
            primaryKey = primary;
            pendingPrimaryKey = pendingPrimary;
            secondaryKey = secondary;
            pendingSecondaryKey = pendingSecondary;
            scheduleSecrets = secrets;
            hashAlgorithm = hashAlgorithmId;
            cipherSuite = suite;
            relatedSchedule = related;
            // A missing options object is replaced by a new pdexh. Either way the schedule
            // disposes it on release, including one the caller supplied.
            context = options ?? new pdexh();
            xaqyg = false;
            // Both keys start out owned by this schedule. gkewk and pjuuc can give that ownership
            // up, and nothing here takes it back.
            ownsPrimaryKey = (ownsSecondaryKey = true);
        }

        public override rhmoy<qphye> mknfh
        {
            get
            {
                ThrowIfDisposed();
                return primaryKey;
            }
        }

        public override rhmoy<yguvg> derhq
        {
            get
            {
                ThrowIfDisposed();
                return secondaryKey;
            }
        }

        public override rhmoy<qphye> swobn
        {
            get
            {
                ThrowIfDisposed();
                return pendingPrimaryKey;
            }
        }

        public override rhmoy<yguvg> mtuio
        {
            get
            {
                ThrowIfDisposed();
                return pendingSecondaryKey;
            }
        }

        public override bool ffdma
        {
            get
            {
                ThrowIfDisposed();
                // Reads HasValue of the primary key through mknfh, so it also throws after disposal.
                return mknfh.HasValue;
            }
        }

        public override bool dddqo
        {
            get
            {
                ThrowIfDisposed();
                return derhq.HasValue;
            }
        }

        public override KeyScheduleType gmxzy
        {
            get
            {
                ThrowIfDisposed();
                return scheduleType;
            }
        }

        public override HashingAlgorithmId lxehs
        {
            get
            {
                ThrowIfDisposed();
                return hashAlgorithm;
            }
        }

        public override StandardCipherSuite xuqrn
        {
            get
            {
                ThrowIfDisposed();
                return cipherSuite;
            }
        }

        public override pdexh ssbmr
        {
            get
            {
                ThrowIfDisposed();
                return context;
            }
        }

        public override udiqn zbcdl
        {
            get
            {
                ThrowIfDisposed();
                return scheduleSecrets;
            }
        }

        public override ectur saqmk
        {
            get
            {
                ThrowIfDisposed();
                return endPointRole;
            }
        }

        public override rhmoy<vnjnr> cbwrl
        {
            get
            {
                ThrowIfDisposed();
                return relatedSchedule;
            }
        }

        /// <summary>
        /// Runs once, guarded by the shared xaqyg flag; later calls do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (!xaqyg)
            {
                ReleaseResources(true);
                xaqyg = true;
            }
        }

        /// <summary>
        /// Returns the instance itself, and NonOwningView also returns this instance from its
        /// xhkkx, so disposing the result always reaches the owning schedule.
        /// </summary>
        public override vnjnr xhkkx()
        {
            return this;
        }

        /// <summary>
        /// After this call, Dispose leaves the secondary key undisposed.
        /// </summary>
        public override void gkewk()
        {
            ownsSecondaryKey = false;
        }

        /// <summary>
        /// After this call, Dispose leaves the primary key undisposed.
        /// </summary>
        public override void pjuuc()
        {
            ownsPrimaryKey = false;
        }

        private void ThrowIfDisposed()
        {
            if (xaqyg)
            {
                mvphh.vatvz(GetType());
            }
        }

        private void ReleaseResources(bool disposing)
        {
            if (disposing)
            {
                // The first callback disposes the held key; the second does nothing.
                if (ownsPrimaryKey)
                {
                    primaryKey.psjtc(delegate(qphye a)
                    {
                        a.Dispose();
                    }, delegate
                    {
                    });
                }
                if (ownsSecondaryKey)
                {
                    secondaryKey.psjtc(delegate (yguvg a)
                    {
                        a.Dispose();
                    }, delegate
                    {
                    });
                }
                // Pending keys have no ownership flag and are always disposed here.
                pendingPrimaryKey.psjtc(delegate(qphye a)
                {
                    a.Dispose();
                }, delegate
                {
                });
                pendingSecondaryKey.psjtc(delegate (yguvg a)
                {
                    a.Dispose();
                }, delegate
                {
                });
                scheduleSecrets.Dispose();
                context.Dispose();
            }
        }

        /// <summary>
        /// The view shares this schedule's keys and state. Disposing it has no effect, so its
        /// holders can read the keys but cannot release them.
        /// </summary>
        internal vnjnr isiol()
        {
            return new NonOwningView(this);
        }

        /// <summary>
        /// Never sets its own xaqyg, so its properties keep forwarding and throw only when the
        /// wrapped schedule throws after its own disposal.
        /// </summary>
        private class NonOwningView : vnjnr
        {
            private readonly vnjnr inner;

            public NonOwningView(vnjnr schedule)
            {
                inner = schedule;
            }

            public override rhmoy<qphye> mknfh => inner.mknfh;

            public override rhmoy<yguvg> derhq => inner.derhq;

            public override rhmoy<qphye> swobn => inner.swobn;

            public override rhmoy<yguvg> mtuio => inner.mtuio;

            public override bool ffdma => inner.ffdma;

            public override bool dddqo => inner.dddqo;

            public override KeyScheduleType gmxzy => inner.gmxzy;

            public override HashingAlgorithmId lxehs => inner.lxehs;

            public override StandardCipherSuite xuqrn => inner.xuqrn;

            public override pdexh ssbmr => inner.ssbmr;

            public override udiqn zbcdl => inner.zbcdl;

            public override ectur saqmk => inner.saqmk;

            public override rhmoy<vnjnr> cbwrl => inner.cbwrl;

            public override void Dispose()
            {
            }

            public override vnjnr xhkkx()
            {
                return inner;
            }

            /// <summary>
            /// Forwarded, so giving up ownership through the view changes the wrapped schedule's
            /// flags.
            /// </summary>
            public override void gkewk()
            {
                inner.gkewk();
            }

            public override void pjuuc()
            {
                inner.pjuuc();
            }
        }
    }
}
