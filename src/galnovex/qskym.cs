/*
 * Base of the SSH key derivers: hashes the shared secret with the bytes placed before and after
 * it, and frees what the deriver holds.
 */
namespace galnovex
{
	internal abstract class qskym
	{
		/// <summary>
		/// Hash of prepend, the secret and append; a null prepend or append is skipped.
		/// </summary>
		public abstract byte[] cffgn(byte[] prepend, byte[] append);

		/// <summary>
		/// Frees the deriver's resources once it is no longer needed.
		/// </summary>
		public abstract void jznnq();
	}
}
