/*
 * Signature kinds: None, Rsa, Dsa and Ecdsa, numbered 0 to 3.
 */
namespace zhboo
{
    internal enum SignatureKind
    {
        None = 0,
        Rsa = 1,
        Dsa = 2,
        Ecdsa = 3
    }
}
