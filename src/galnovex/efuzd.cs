/*
 * Base of the record protection of TLS up to 1.2: wtekc protects or unprotects one record in
 * place (five header bytes, then the content) and returns the record's new end; ahrjn releases
 * the keys and transforms.
 */
namespace galnovex
{
	internal abstract class efuzd
	{
		public abstract int wtekc(byte[] record, int length);

		public abstract void ahrjn();
	}
}
