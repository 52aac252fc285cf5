/*
 * Converts raw bytes into a PrivateKeyInfo, and a PrivateKeyInfo back into bytes.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal interface hugxa
	{
		PrivateKeyInfo igbnd(byte[] data);

		byte[] ioshh(PrivateKeyInfo privateKeyInfo);
	}
}
