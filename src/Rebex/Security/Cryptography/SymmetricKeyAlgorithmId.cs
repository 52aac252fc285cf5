namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Identifies a symmetric key algorithm. Value 7 is kept for the internal AES-GCM id.
	/// </summary>
	public enum SymmetricKeyAlgorithmId
	{
		/// <summary>AES (Rijndael with a 128-bit block).</summary>
		AES = 1,
	}
}
