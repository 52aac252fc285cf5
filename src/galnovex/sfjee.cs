namespace galnovex
{
	/// <summary>
	/// Hands a key out as CSP parameters or as public and private key infos.
	/// </summary>
	internal interface sfjee
	{
		System.Security.Cryptography.CspParameters sptol();

		Rebex.Security.Cryptography.Pkcs.PublicKeyInfo bogqm();

		Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyow(bool p0);
	}
}
