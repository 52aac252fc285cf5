/*
 * Hands out random bytes and random unsigned integers drawn from CryptoHelper.GetRandomBytes.
 * Apart from the disposed flag it has no state, and aurlj checks that flag through jybtt.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class xyahg : tjbis, IDisposable
    {
        private bool disposed;

        public twqcv<byte> aurlj(int numberOfBytes)
        {
            jybtt();
            if (numberOfBytes <= 0)
            {
                throw new ArgumentOutOfRangeException("numberOfBytes");
            }
            return (twqcv<byte>)CryptoHelper.GetRandomBytes(numberOfBytes);
        }

        public uint ontuz()
        {
            // Reads four random bytes as one uint in the machine's byte order; the disposal check
            // happens inside aurlj.
            return BitConverter.ToUInt32(aurlj(4).ladlc(), 0);
        }

        public uint vqfba(uint maxValue)
        {
            // A maxValue of 0 throws DivideByZeroException. Otherwise the result lies between 0
            // and maxValue-1; for example, 10 gives 0 to 9.
            return ontuz() % maxValue;
        }

        public void Dispose()
        {
            if (!disposed)
            {
                dcnvd(true);
                disposed = true;
            }
        }

        protected void dcnvd(bool disposing)
        {
        }

        protected virtual void jybtt()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }
    }
}
