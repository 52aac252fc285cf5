/*
 * Base class for qphye and yguvg. It keeps the current IV, a nonce buffer sized to match the IV,
 * and a five-byte header buffer. pgxxh stores a new IV and reallocates the nonce buffer only when
 * the length changes. The header buffer comes from rfrkf.EmptyByteStream in the constructor and
 * goes back to it in jgbrc, which Dispose runs once and subclasses extend.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace galnovex
{
    internal class uioxa : qjoce, IDisposable
    {
        private readonly ddacc headerBuffer;

        private twqcv<byte> currentIv;

        private bool disposed;

        private twqcv<byte> nonceBuffer;

        /// <summary>
        /// zzdqk and lyzqb expose the same buffer; only zzdqk lets subclasses replace it.
        /// </summary>
        protected twqcv<byte> zzdqk
        {
            get
            {
                return nonceBuffer;
            }
            set
            {
                nonceBuffer = value;
            }
        }

        public twqcv<byte> guimo
        {
            get
            {
                return currentIv;
            }
            set
            {
                currentIv = value;
            }
        }

        public uioxa()
        {
            // Obtained once per instance and returned in jgbrc; azznp hands out this same instance
            // on every call.
            headerBuffer = rfrkf.EmptyByteStream.vndug(new byte[5]);
            disposed = false;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ddacc azznp()
        {
            return headerBuffer;
        }

        public twqcv<byte> lyzqb
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return nonceBuffer;
            }
        }

        public void Dispose()
        {
            if (!disposed)
            {
                jgbrc(true);
                disposed = true;
            }
        }

        public hfpud anjrl
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                // Creates a new hfpud(16) on every read.
                return new hfpud(16);
            }
        }

        protected virtual void jgbrc(bool disposing)
        {
            rfrkf.EmptyByteStream.faeib(headerBuffer);
        }

        [Conditional("DEBUG")]
        protected virtual void hfier()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }

        protected void pgxxh(twqcv<byte> iv)
        {
            currentIv = iv;
            // For example, a 12-byte IV following another 12-byte IV reuses the existing buffer,
            // while switching to an 8-byte IV allocates a new 8-byte array.
            if (nonceBuffer.vczol != currentIv.vczol)
            {
                nonceBuffer = new byte[currentIv.vczol];
            }
        }
    }
}
