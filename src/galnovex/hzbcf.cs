/*
 * Hash sizes (ifgmo) and one shared all-zero key per hash algorithm (ttkjq).
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal static class hzbcf
	{
		#region Zeroed key cache
		/// <summary>
		/// One shared zero array per algorithm; it is handed out as a view (twqcv), and callers
		/// must not write into the cached bytes.
		/// </summary>
		static readonly ConcurrentDictionary<HashingAlgorithmId, twqcv<byte>> _hashAlgorithmToZeroedArray = new ConcurrentDictionary<HashingAlgorithmId, twqcv<byte>>();
		private static readonly Func<HashingAlgorithmId, twqcv<byte>> _addHash = (id) => new byte[(int)id.ifgmo()];
		#endregion

		#region Helpers
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static koluc ifgmo(this HashingAlgorithmId alg) => new koluc(HashingAlgorithm.eenrp(alg).Value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static twqcv<byte> ttkjq(this HashingAlgorithmId hashAlgorithmId)
		{
			// Several threads may run the factory at once; GetOrAdd keeps one array per algorithm
			// either way.
			return _hashAlgorithmToZeroedArray.GetOrAdd(hashAlgorithmId, _addHash);
		}
		#endregion
	}
}
