/*
 * Disposable HMAC context holding a key and a hash algorithm; Update feeds data, Result reads the
 * output, and Clone returns another context.
 */
namespace zhboo
{
    internal interface IHmacContext : System.IDisposable
    {
        ijfvc Key { get; }
        Rebex.Security.Cryptography.HashingAlgorithmId HashAlgorithm { get; }
        chanc Hash { get; }
        void Update(miygm<byte> data);
        ijfvc Result { get; }
        IHmacContext Clone();
    }
}
