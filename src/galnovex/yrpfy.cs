namespace galnovex
{
	/// <summary>
	/// Signs data and checks a signature with a key, for a given hash algorithm.
	/// </summary>
	internal interface yrpfy
	{
		byte[] tnufu(byte[] p0, Rebex.Security.Cryptography.HashingAlgorithmId p1);

		bool kshfr(byte[] p0, Rebex.Security.Cryptography.HashingAlgorithmId p1, byte[] p2);
	}
}
