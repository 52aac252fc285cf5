/*
 * A running transcript hash of one algorithm: the handshake bytes fed so far are kept, and the
 * digest is computed over them whenever it is read, so reading does not end the hash and a copy
 * goes on from the same point.
 */
using System;
using System.IO;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class hapbt : prtjh
    {
        private readonly HashingAlgorithmId algorithmId;

        private readonly HashingAlgorithm hashingAlgorithm;

        private readonly MemoryStream transcript;

        private bool disposed;

        public hapbt(HashingAlgorithmId algorithmId, HashingAlgorithm hashingAlgorithm)
        {
            if (hashingAlgorithm == null)
            {
                throw new ArgumentNullException("hashingAlgorithm");
            }
            this.algorithmId = algorithmId;
            this.hashingAlgorithm = hashingAlgorithm;
            transcript = new MemoryStream();
        }

        /// <summary>
        /// The digest of every byte fed so far.
        /// </summary>
        public adims hypej
        {
            get
            {
                ThrowIfDisposed();
                return new adims(hashingAlgorithm.ComputeHash(transcript.ToArray()));
            }
        }

        public HashingAlgorithmId iqnru
        {
            get
            {
                return algorithmId;
            }
        }

        /// <summary>
        /// The digest length in bytes.
        /// </summary>
        public koluc crgkf
        {
            get
            {
                return algorithmId.ifgmo();
            }
        }

        public void lhzkw(twqcv<byte> data)
        {
            ThrowIfDisposed();
            if (data.Length > 0)
            {
                transcript.Write(data.yqnzg, data.yuhze, data.Length);
            }
        }

        /// <summary>
        /// The digest of no bytes at all, whatever was fed.
        /// </summary>
        public adims yptmb
        {
            get
            {
                ThrowIfDisposed();
                return new adims(hashingAlgorithm.ComputeHash(new byte[0]));
            }
        }

        /// <summary>
        /// A new hash of the same algorithm that has been fed the same bytes.
        /// </summary>
        public prtjh ihxor()
        {
            ThrowIfDisposed();
            hapbt copy = new hapbt(algorithmId, new HashingAlgorithm(algorithmId));
            transcript.WriteTo(copy.transcript);
            return copy;
        }

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                hashingAlgorithm.Dispose();
                transcript.Dispose();
            }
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
