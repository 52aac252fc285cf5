/*
 * Holds the raw HashingAlgorithmId value 9 as a named constant.
 */
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal static class bjnlq
	{
		public const HashingAlgorithmId bgenz = (HashingAlgorithmId)9;
	}
}
