/*
 * Disposable provider of hashing for TLS 1.3. It maps a cipher suite to its hash algorithm,
 * reports whether a suite is supported, and creates HMAC contexts or plain hash algorithms from
 * either a suite or an algorithm id.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex;
    using Rebex.Net.Tls13;

    #endregion

    internal interface IHashProvider : System.IDisposable
    {
        IHmacContext CreateHmac(Rebex.Net.Tls13.StandardCipherSuite cipherSuite);
        IHmacContext CreateHmac(Rebex.Security.Cryptography.HashingAlgorithmId algorithm);
        bool IsSupported(Rebex.Net.Tls13.StandardCipherSuite cipherSuite);
        Rebex.Security.Cryptography.HashingAlgorithm CreateHash(Rebex.Security.Cryptography.HashingAlgorithmId algorithm);
        Rebex.Security.Cryptography.HashingAlgorithmId GetHashAlgorithm(Rebex.Net.Tls13.StandardCipherSuite cipherSuite);
    }
}
