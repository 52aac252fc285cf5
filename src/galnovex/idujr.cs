namespace galnovex
{
	/// <summary>
	/// TLS record content type, as carried in the first byte of the five-byte record header (and,
	/// in TLS 1.3, as the last non-zero byte of the inner plaintext).
	/// </summary>
	internal enum idujr : byte
	{
		/// <summary>
		/// No content type: an empty record, or the zero padding of a TLS 1.3 inner plaintext.
		/// </summary>
		hnzap = 0,

		/// <summary>
		/// change_cipher_spec (20).
		/// </summary>
		jumfq = 20,

		/// <summary>
		/// alert (21).
		/// </summary>
		raham = 21,

		/// <summary>
		/// handshake (22).
		/// </summary>
		nqlwy = 22,

		/// <summary>
		/// application_data (23).
		/// </summary>
		ckfrg = 23,
	}
}
