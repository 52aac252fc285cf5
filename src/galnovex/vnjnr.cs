/*
 * Abstract key schedule contract: getters for the keys, pending keys, secrets, algorithm, cipher
 * suite, role, options and related schedule, plus disposal and ownership hand-off. Only the
 * disposed flag lives here, and implementations set it inside Dispose through the protected setter
 * of xaqyg.
 */
using Rebex.Net.Tls13;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using Rebex.Security.Cryptography;
using System;

namespace galnovex
{
    internal abstract class vnjnr : IDisposable
    {
        private bool disposed;

        public abstract rhmoy<qphye> mknfh
        {
            get;
        }

        public abstract rhmoy<yguvg> derhq
        {
            get;
        }

        public abstract rhmoy<qphye> swobn
        {
            get;
        }

        public abstract rhmoy<yguvg> mtuio
        {
            get;
        }

        public abstract bool ffdma
        {
            get;
        }

        public abstract bool dddqo
        {
            get;
        }

        public abstract KeyScheduleType gmxzy
        {
            get;
        }

        public abstract HashingAlgorithmId lxehs
        {
            get;
        }

        public abstract StandardCipherSuite xuqrn
        {
            get;
        }

        public abstract pdexh ssbmr
        {
            get;
        }

        public abstract udiqn zbcdl
        {
            get;
        }

        public abstract ectur saqmk
        {
            get;
        }

        public abstract rhmoy<vnjnr> cbwrl
        {
            get;
        }

        public abstract void Dispose();

        /// <summary>
        /// Returns the schedule that actually owns the keys: jflez returns itself, and its
        /// non-owning view returns the wrapped schedule.
        /// </summary>
        public abstract vnjnr xhkkx();

        public abstract void gkewk();

        public abstract void pjuuc();

        /// <summary>
        /// Readable from outside without throwing, unlike the getters of jflez after disposal.
        /// </summary>
        public bool xaqyg
        {
            get => disposed;
            protected set => disposed = value;
        }
    }
}
