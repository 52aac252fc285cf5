/*
 * hhxug holds the two serialized key blobs that each serializer's liwzf method returns.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	struct hhxug
	{
		public byte[] Public;
		public byte[] Private;

		public hhxug(byte[] @public, byte[] @private)
		{
			Public = @public;
			Private = @private;
		}
	}
}
