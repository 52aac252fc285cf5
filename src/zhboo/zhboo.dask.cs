/*
 * Reads a PrivateKeyInfo from an xghck source using a password, and builds an nmntf from it.
 */
namespace zhboo
{
    internal interface IPrivateKeyLoader
    {
        Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo LoadPrivateKey(xghck source, string password);
        nmntf CreateKey(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo privateKey);
    }
}
