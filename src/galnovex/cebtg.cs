/*
 * Pairs an algorithm identifier with a method that transforms a signature's bytes.
 */
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal interface cebtg
	{
		AlgorithmIdentifier pzqwn { get; }

		byte[] hjozf(byte[] signature);
	}
}
