/*
 * Describes an asymmetric key by algorithm name, algorithm identifier and key size.
 */
namespace zhboo
{
    internal interface IAsymmetricKeyInfo
    {
        string AlgorithmName { get; }
        Rebex.Security.Cryptography.AsymmetricKeyAlgorithmId Algorithm { get; }
        int KeySize { get; }
    }
}
