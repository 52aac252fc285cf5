/*
 * Produces a binder value: it hashes the raw transcript with the requested algorithm, passes the
 * base key and that hash to vgmon.fruwi, and wraps the resulting MAC in hepbv. Both inputs are
 * checked before hashing, and Dispose only sets the flag that ThrowIfDisposed reads.
 */
using System;
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class mbkyx : ervmj, IDisposable
	{
		private readonly vznxw hashServiceProvider;

		private bool disposed;

		public mbkyx(vznxw p0)
		{
			if (p0 == null)
			{
				throw new ArgumentNullException("hashServiceProvider");
			}
			hashServiceProvider = p0;
			disposed = false;
		}

		public hepbv sqwji(qebve p0, twqcv<byte> p1, HashingAlgorithmId p2)
		{
			ThrowIfDisposed();
			if (!p0.katgb)
			{
				throw new ArgumentException("baseKey");
			}
			if (p1.uvgli)
			{
				throw new ArgumentException("transcriptRawData");
			}
			using (prtjh hash = hashServiceProvider.skmjx(p2))
			{
				hash.lhzkw(p1);
				adims transcriptHash = hash.hypej;
				return new hepbv(vgmon.fruwi(hashServiceProvider, p0, transcriptHash, p2));
			}
		}

		public void Dispose()
		{
			disposed = true;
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
