/*
 * The key agreement provider (sjnkk) of the TLS 1.3 key schedule: pairs the local private key of
 * a key share with its named group.
 */
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Creates the key agreement (sxsgt) that derives the shared secret of a named group from the
	/// local private key.
	/// </summary>
	internal sealed class HandshakeSecretDeriverProvider : sjnkk
	{
		public cgpyr ntcga(NamedGroup group, rhmoy<AsymmetricKeyAlgorithm> privateKey)
		{
			if (!privateKey.HasValue)
			{
				throw new lwldr("The key share has no private key.");
			}
			return new sxsgt(privateKey.Value(), group);
		}

		public bool ypcwn(NamedGroup group)
		{
			try
			{
				return bkrlr.zxzyy(group) != null;
			}
			catch (System.NotSupportedException)
			{
				return false;
			}
		}

		public void Dispose()
		{
		}
	}
}
