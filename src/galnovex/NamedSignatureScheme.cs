/*
 * Maps a textual signature-scheme name, matched without regard to case, to a SignatureScheme value
 * wrapped in rhmoy. Null, empty or unrecognised input returns rhmoy<SignatureScheme>.tlfzp instead
 * of throwing.
 */
using System;

namespace galnovex
{
    internal static class NamedSignatureScheme
    {
        public static rhmoy<SignatureScheme> Parse(string strValue)
        {
            // Null and empty input return here, before ToLowerInvariant, which would throw a
            // NullReferenceException on null.
            if (String.IsNullOrEmpty(strValue))
                return rhmoy<SignatureScheme>.tlfzp;

            // Lowercasing with the invariant culture lets "ED25519" or "Rsa_Pkcs1_Sha256" hit the
            // lowercase case labels. Spaces are not trimmed, so " ed25519" falls to the default.
            switch (strValue.ToLowerInvariant())
            {
                // TLS 1.3 signature schemes
                case "rsa_pkcs1_sha256":
                    return SignatureScheme.RSA_PKCS1_SHA256;
                case "rsa_pkcs1_sha384":
                    return SignatureScheme.RSA_PKCS1_SHA384;
                case "rsa_pkcs1_sha512":
                    return SignatureScheme.RSA_PKCS1_SHA512;
                case "ecdsa_secp256r1_sha256":
                    return SignatureScheme.ECDSA_SECP256R1_SHA256;
                case "ecdsa_secp384r1_sha384":
                    return SignatureScheme.ECDSA_SECP384R1_SHA384;
                case "ecdsa_secp521r1_sha512":
                    return SignatureScheme.ECDSA_SECP521R1_SHA512;
                case "ed25519":
                    return SignatureScheme.ED25519;
                case "ed448":
                    return SignatureScheme.ED448;

                // Legacy signature schemes
                case "rsa_pkcs1_sha1":
                    return SignatureScheme.RSA_PKCS1_SHA1;
                case "ecdsa_sha1":
                    return SignatureScheme.ECDSA_SHA1;
                case "dsa_sha1":
                    // The text "dsa_sha1" maps to the member named DSA_SHA1_LEGACY, so the input
                    // spelling and the member name differ here.
                    return SignatureScheme.DSA_SHA1_LEGACY;

                default:
                    return rhmoy<SignatureScheme>.tlfzp;
            }
        }
    }
}
