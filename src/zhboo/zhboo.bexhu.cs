/*
 * Builds record encryptors (IRecordEncryptor) and decryptors (poorv) from a TLS 1.3 cipher suite
 * and an okbxa secret. Each has one overload that takes phghc options and one that does not.
 */
namespace zhboo
{
    internal interface IRecordProtectionFactory : mtswe, System.IDisposable
    {
        IRecordEncryptor CreateEncryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, okbxa secret, phghc options);
        IRecordEncryptor CreateEncryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, okbxa secret);
        poorv CreateDecryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, okbxa secret, phghc options);
        poorv CreateDecryptor(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, okbxa secret);
    }
}
