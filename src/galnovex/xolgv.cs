/*
 * Result of writing a record: the record bytes and how many bytes were encrypted.
 */
namespace galnovex {
	#pragma warning disable 1591
	using System;
	using System.Runtime.CompilerServices;
	#pragma warning restore 1591

	/// <summary>
	/// Write result.
	/// </summary>
	internal struct xolgv {

    public xolgv(twqcv<byte> record, ulong encryptedByteCount) {
      this.record = record;
      this.encryptedByteCount = encryptedByteCount;
    }

		/// <summary>
		/// Serialized record.
		/// </summary>
		[twiit]
		private twqcv<byte> record;

		/// <summary>
		/// How many bytes were used for encryption (hidden padding bytes are not counted here).
		/// </summary>
		[twiit]
		private ulong encryptedByteCount;

    /// <summary>
    /// Serialized record.
    /// </summary>
    public twqcv<byte> tlwwo {
      get { return record; }
    }

    /// <summary>
    /// How many bytes were used for encryption (hidden padding bytes are not counted here).
    /// </summary>
    public ulong EncryptedByteCount {
      get { return encryptedByteCount; }
    }

	} // xolgv
}
