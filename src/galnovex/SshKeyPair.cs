/*
 * SshKeyPair holds the two serialized key blobs that each serializer's liwzf method returns.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	struct SshKeyPair
	{
		public byte[] Public;
		public byte[] Private;

		public SshKeyPair(byte[] @public, byte[] @private)
		{
			Public = @public;
			Private = @private;
		}
	}
}
