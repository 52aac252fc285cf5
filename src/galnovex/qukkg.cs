/*
 * Converts between a key blob and PublicKeyInfo in both directions.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal interface qukkg
	{
		PublicKeyInfo szmed(byte[] p0);

		byte[] wcuao(PublicKeyInfo p0);
	}
}
