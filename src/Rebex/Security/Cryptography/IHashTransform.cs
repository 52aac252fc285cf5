using System;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Computes a hash (or keyed hash) of the data processed since the last reset.
	/// </summary>
	public interface IHashTransform : IDisposable
	{
		/// <summary>
		/// Gets the size of the hash in bits.
		/// </summary>
		int HashSize { get; }

		/// <summary>
		/// Adds the given part of the buffer to the data being hashed.
		/// </summary>
		void Process(byte[] buffer, int offset, int count);

		/// <summary>
		/// Returns the hash of the data processed since the last reset.
		/// </summary>
		byte[] GetHash();

		/// <summary>
		/// Starts a new hash computation.
		/// </summary>
		void Reset();
	}
}
