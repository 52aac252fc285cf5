/*
 * Wraps a tkgch, held for the object's lifetime, on top of the IV and nonce state kept by uioxa.
 * Both IV setters store the IV through pgxxh. zkcco passes the current IV, the nonce buffer and
 * the statistics' tanjb value to nemqc.jbfnp. drcpo forwards its five buffers unchanged to the
 * tkgch's isfjj. Disposal releases the tkgch and then the base header buffer.
 */
using System;
using System.Runtime.CompilerServices;

namespace galnovex
{
    internal class qphye : uioxa, tdwls, vyven, qjoce, IDisposable, lfcdq
    {
        private readonly tkgch aeadEncryptor;

        public qphye(tkgch encryptor)
        {
            aeadEncryptor = encryptor;
        }

        public void zgore(ssftc iv)
        {
            pgxxh(iv);
        }

        public void kkjgw(etncd iv)
        {
            pgxxh(iv);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void zkcco(vefmy writeRecordStatistics)
        {
            // A null statistics object throws ArgumentNullException before the IV or nonce buffer
            // is touched.
            ValidateStatistics(writeRecordStatistics);
            nemqc.jbfnp(guimo, zzdqk, writeRecordStatistics.tanjb);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int drcpo(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4)
        {
            return aeadEncryptor.isfjj(p0, p1, p2, p3, p4);
        }

        protected override void jgbrc(bool disposing)
        {
            if (disposing)
            {
                // The tkgch is disposed only on the explicit path; the base call then releases the
                // header buffer either way.
                aeadEncryptor.Dispose();
            }
            base.jgbrc(disposing);
        }

        private static void ValidateStatistics(vefmy writeRecordStatistics)
        {
            if (writeRecordStatistics == null)
            {
                throw new ArgumentNullException("writeRecordStatistics");
            }
        }
    }
}
