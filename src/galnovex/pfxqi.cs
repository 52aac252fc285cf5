/*
 * A key blob format that converts both private keys (hugxa) and public keys (qukkg).
 */
namespace galnovex
{
	internal interface pfxqi : hugxa, qukkg
	{
	}
}
