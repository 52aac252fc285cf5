/*
 * Handshake counterpart of the record protection factory. It creates IHandshakeRecordEncryptor and
 * poorv instances from a TLS 1.3 cipher suite and an hmfqf secret, with or without phghc options.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex;

    #endregion

    internal interface IHandshakeRecordProtectionFactory : mtswe, System.IDisposable
    {
        IHandshakeRecordEncryptor CreateEncryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, hmfqf secret, phghc options);

        IHandshakeRecordEncryptor CreateEncryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, hmfqf secret);

        poorv CreateDecryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, hmfqf secret, phghc options);

        poorv CreateDecryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, hmfqf secret);
    }
}
