/*
 * Hash services: transcript hashes by cipher suite or hash algorithm.
 */
namespace galnovex
{
	internal interface vznxw : System.IDisposable
	{
		prtjh obmgb(Rebex.Net.Tls13.StandardCipherSuite p0);

		prtjh skmjx(Rebex.Security.Cryptography.HashingAlgorithmId p0);

		bool yunge(Rebex.Net.Tls13.StandardCipherSuite p0);

		Rebex.Security.Cryptography.HashingAlgorithm xoeij(Rebex.Security.Cryptography.HashingAlgorithmId p0);

		Rebex.Security.Cryptography.HashingAlgorithmId ffgxl(Rebex.Net.Tls13.StandardCipherSuite p0);
	}
}
