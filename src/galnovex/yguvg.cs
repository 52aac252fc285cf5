/*
 * Wraps an oqpby, held for the object's lifetime, on top of the IV and nonce state kept by uioxa.
 * Both IV setters store the IV through pgxxh. mcufy passes the current IV, the nonce buffer and
 * the statistics' bcspl value to nemqc.jbfnp. ycixp forwards its five buffers unchanged to the
 * oqpby's xqbca.
 */
using System;
using System.Runtime.CompilerServices;

namespace galnovex
{
    internal class yguvg : uioxa, ghkqq, locra, qjoce, IDisposable, dcyge
    {
        private readonly oqpby aeadDecryptor;

        public yguvg(oqpby decryptor)
        {
            if (decryptor == null)
            {
                // A null argument is refused at once; the exception names "aeadDecryptor" rather
                // than the parameter.
                throw new ArgumentNullException("aeadDecryptor");
            }
            aeadDecryptor = decryptor;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void mcufy(bnmqy readRecordStatistics)
        {
            // A null statistics object throws ArgumentNullException before nemqc.jbfnp is reached.
            ValidateStatistics(readRecordStatistics);
            nemqc.jbfnp(guimo, zzdqk, readRecordStatistics.bcspl);
        }

        public void zzwjv(etncd iv)
        {
            pgxxh(iv);
        }

        public void kynjf(ssftc iv)
        {
            pgxxh(iv);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int ycixp(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4)
        {
            return aeadDecryptor.xqbca(p0, p1, p2, p3, p4);
        }

        protected override void jgbrc(bool disposing)
        {
            if (disposing)
            {
                // The oqpby is disposed only on the explicit path; the base call returns the
                // header buffer in both cases.
                aeadDecryptor.Dispose();
            }
            base.jgbrc(disposing);
        }

        private static void ValidateStatistics(bnmqy readRecordStatistics)
        {
            if (readRecordStatistics == null)
            {
                throw new ArgumentNullException("readRecordStatistics");
            }
        }
    }
}
