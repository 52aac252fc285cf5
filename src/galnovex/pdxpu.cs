namespace galnovex
{
	/// <summary>
	/// Makes keys of one algorithm: a new one, or one from a private or public key info.
	/// </summary>
	internal interface pdxpu
	{
		sippy faxgz();

		sippy kstdc(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo p0);

		sippy iycja(Rebex.Security.Cryptography.Pkcs.PublicKeyInfo p0);
	}
}
