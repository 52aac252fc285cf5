namespace galnovex
{
	/// <summary>
	/// Reads what a key is: its algorithm name, its algorithm id and its size in bits.
	/// </summary>
	internal interface sippy
	{
		string gjjkq {get;}

		Rebex.Security.Cryptography.AsymmetricKeyAlgorithmId rttby {get;}

		int KeySize {get;}
	}
}
