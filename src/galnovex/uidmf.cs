/*
 * Converts one kind of key between the fields of an SSH key blob and a PrivateKeyInfo: dydhe reads
 * the private key fields, liwzf writes the public and private blobs.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal interface uidmf
	{
		PrivateKeyInfo dydhe(ddacc k, string algorithm);

		SshKeyPair liwzf(PrivateKeyInfo key);
	}
}
