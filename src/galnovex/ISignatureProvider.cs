/*
 * Signs and verifies precomputed hashes under a chosen hashing algorithm; implementations are
 * disposable.
 */
namespace galnovex
{
    using Rebex.Security.Cryptography;
    using System;

    interface ISignatureProvider : IDisposable
    {
        bool VerifyHash(qebve context, adims message, twqcv<byte> signature, HashingAlgorithmId hashAlgorithm);
        twqcv<byte> SignHash(qebve context, adims message, HashingAlgorithmId hashAlgorithm);
    }
}
