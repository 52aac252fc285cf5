/*
 * Describes an SSH host key that signs a given hash value and returns byte encodings. It also
 * reports its algorithm, an int, a certificate and a fingerprint.
 */
using Rebex.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal interface bxrpv
	{
		byte[] yfqgk(byte[] hashValue, string hashAlg, bool rndSig);

		byte[] kublz();

		SshHostKeyAlgorithm zvyip { get; }

		int gfvro { get; }

		Certificate objke { get; }

		SshFingerprint weoeg { get; }

		byte[] fcmsk(string algorithm);

		bool shuep { get; }
	}
}
