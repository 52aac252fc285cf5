namespace galnovex
{
    using Rebex.Security.Cryptography;
    using System.Security.Cryptography;

    /// <summary>
    /// Two verification entry points; the second takes explicit signature parameters in addition to
    /// the key and hash settings.
    /// </summary>
    interface ISignatureVerifier
    {
        enxxq<xolgv> Verify(twqcv<byte> signature, idujr publicKey, rhmoy<qphye> hashParameters, tfblb augmentIntegrityCheck);
        enxxq<xolgv> VerifyWithParameters(twqcv<byte> signature, idujr publicKey, wiwjy signatureParameters, rhmoy<qphye> hashParameters, tfblb augmentIntegrityCheck);
    }
}
