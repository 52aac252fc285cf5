using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Rebex.Security.Cryptography;

namespace Rebex.Net.Tls13.Helpers
{
	static class HashingAlgorithmValidator 
	{
		#region Zeroed key cache
		/// <summary>
		/// One shared zero array per algorithm; it is handed out as ReadOnlyMemory so callers
		/// cannot write into the cached bytes.
		/// </summary>
		static readonly ConcurrentDictionary<HashingAlgorithmId, ReadOnlyMemory<byte>> _hashAlgorithmToZeroedArray = new ConcurrentDictionary<HashingAlgorithmId, ReadOnlyMemory<byte>>();
		private static readonly Func<HashingAlgorithmId, ReadOnlyMemory<byte>> _addHash = (id) => new byte[(int)id.HashSizeOrThrow()];
		#endregion

		#region Helpers
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static KHashSize HashSizeOrThrow(this HashingAlgorithmId alg) => new KHashSize(HashingAlgorithm.GetHashSize(alg).Value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static ReadOnlyMemory<byte> GetZeroedHashingAlgorithmKeyArray(this HashingAlgorithmId hashAlgorithmId)
		{
			// Several threads may run the factory at once; GetOrAdd keeps one array per algorithm
			// either way.
			return _hashAlgorithmToZeroedArray.GetOrAdd(hashAlgorithmId, _addHash);
		}
		#endregion
	}
}
