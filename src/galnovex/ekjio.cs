/*
 * Computes a one-shot digest of a byte array with Windows CNG, using an algorithm handle supplied
 * by the caller. Each hluhj call sizes and allocates its own hash object, creates a hash over it,
 * feeds in the data, asks for the digest length and finishes. Calls share no state apart from the
 * algorithm handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace galnovex
{
	[SecuritySafeCritical]
	internal class ekjio : IDisposable
	{
		private readonly bsbhm hashAlgHandle;

		public ekjio(bsbhm algorithmHandle)
		{
			if (algorithmHandle == null)
			{
				throw new ArgumentNullException("hashAlgHandle");
			}
			hashAlgHandle = algorithmHandle;
		}

		/// <summary>
		/// Nothing is released here, so the algorithm handle stays owned by whoever passed it in.
		/// </summary>
		public void Dispose()
		{
		}

		public byte[] hluhj(byte[] inputData)
		{
			if (inputData == null)
			{
				throw new ArgumentNullException("inputData");
			}
			int objectLength = lremk.ztwtk(kfisz.pqwca, (kfisz.pulfo)hashAlgHandle);
			// The using blocks nest so that the hash handle closes before the unmanaged buffer
			// backing its hash object is freed.
			using (kfisz.clclg hashObject = new kfisz.clclg(Marshal.AllocHGlobal(objectLength)))
			{
				kfisz.lpnbs(kfisz.BCryptCreateHash((kfisz.pulfo)hashAlgHandle, out var phHash, hashObject, objectLength, null, 0, 0u));
				using (phHash)
				{
					kfisz.lpnbs(kfisz.BCryptHashData(phHash, inputData, inputData.Length, 0u));
					byte[] lengthBuffer = new byte[4];
					int pcbResult = 0;
					// The digest length is read from the hash handle, so the output array fits
					// whatever algorithm the handle was opened for.
					kfisz.lpnbs(kfisz.BCryptGetProperty(phHash, "HashDigestLength", lengthBuffer, lengthBuffer.Length, ref pcbResult, 0));
					int digestLength = BitConverter.ToInt32(lengthBuffer, 0);
					byte[] digest = new byte[digestLength];
					kfisz.lpnbs(kfisz.BCryptFinishHash(phHash, digest, digestLength, 0u));
					return digest;
				}
			}
		}
	}
}
