/*
 * Builds the extension blocks of a TLS hello message in a caller-supplied TlsBufferWriter, and
 * holds helpers for Diffie-Hellman shared-secret padding and named-curve lookup. Each writer
 * method appends a two-byte extension type followed by its body. The list-valued extensions
 * reserve four bytes, write entries while counting them, then seek back to fill in the lengths and
 * restore the position, so later extensions continue after the list. The signature-algorithm list
 * is filtered by the offered cipher-suite flags and by the parameters' scheme table, and the group
 * list by which curves the parameters enable for the protocol.
 */
using System;
using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
namespace Rebex.Net.Tls
{
    internal static class TlsHelloExtensions
    {
        public static void WriteExtendedMasterSecret(TlsBufferWriter writer)
        {
            // The extension body is empty, so only the type and a zero length are written.
            writer.WriteUInt16(23);
            writer.WriteUInt16(0);
        }

        public static void WriteRenegotiationInfo(TlsBufferWriter writer, byte[] clientData, byte[] serverData)
        {
            // Null arrays count as zero bytes. For example, 12 client bytes and 12 server bytes
            // give 24, so the outer length is 25 and the inner length byte is 24; with both null
            // the body is the single byte 0.
            int num = ((clientData != null) ? clientData.Length : 0) + ((serverData != null) ? serverData.Length : 0);
            writer.WriteUInt16(65281);
            // The outer length adds one for the inner one-byte length written next.
            writer.WriteUInt16((ushort)(num + 1));
            writer.WriteByte((byte)num);
            if (clientData != null)
            {
                writer.WriteBytes(clientData);
            }
            if (serverData != null)
            {
                writer.WriteBytes(serverData);
            }
        }

        public static void WriteSignatureAlgorithms(TlsBufferWriter writer, TlsParameters parameters, TlsCipherSuite suites)
        {
            writer.WriteUInt16(13);
            // Four zero bytes reserve space for two UInt16 lengths that are only known after the
            // entries are counted.
            int lengthPosition = writer.Position;
            writer.WriteUInt32(0u);
            int num = 0;
            System.Collections.Generic.Dictionary<SignatureAlgorithmKind, TlsSignatureScheme> schemes = parameters.GetSignatureSchemeTable().SchemesByKind;
            // TlsCipherSuite is combined as bit flags: this tests whether any suite using RSA
            // signatures is offered, the next line tests DSS suites, and the one after tests ECDSA
            // suites.
            bool flag = (suites & (TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 | TlsCipherSuite.RSA_WITH_RC4_128_MD5 | TlsCipherSuite.RSA_WITH_RC4_128_SHA | TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 | TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA | TlsCipherSuite.RSA_WITH_DES_CBC_SHA | TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA | TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA | TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.DHE_RSA_EXPORT_WITH_DES40_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_DES_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_RC4_128_SHA | TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256 | TlsCipherSuite.DHE_RSA_WITH_CHACHA20_POLY1305_SHA256)) != 0L;
            bool flag2 = (suites & (TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_DES_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA | TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA | TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA | TlsCipherSuite.DHE_DSS_WITH_RC4_128_SHA | TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_256_GCM_SHA384)) != 0L;
            bool flag3 = (suites & (TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.ECDHE_ECDSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_RC4_128_SHA | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256 | TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384 | TlsCipherSuite.ECDHE_ECDSA_WITH_CHACHA20_POLY1305_SHA256)) != 0L;
            // The order interleaves RSA and ECDSA per hash, SHA-256 first, then SHA-384 and
            // SHA-512, then SHA-1, with DSA-SHA1 and Ed25519 last. Each call adds 0 or 1 to the
            // entry count.
            if (flag)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.RsaSha256, writer, schemes);
            }
            if (flag3)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.EcdsaSha256, writer, schemes);
            }
            if (flag)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.RsaSha384, writer, schemes);
            }
            if (flag3)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.EcdsaSha384, writer, schemes);
            }
            if (flag)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.RsaSha512, writer, schemes);
            }
            if (flag3)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.EcdsaSha512, writer, schemes);
            }
            if (flag)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.RsaSha1, writer, schemes);
            }
            if (flag3)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.EcdsaSha1, writer, schemes);
            }
            if (flag2)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.DsaSha1, writer, schemes);
            }
            if (flag3)
            {
                num += WriteSignatureScheme(SignatureAlgorithmKind.Ed25519, writer, schemes);
            }
            // If no flag matched, the count is 0 and the block is written with extension length 2
            // and list length 0 rather than omitted.
            int endPosition = writer.Position;
            writer.Position = lengthPosition;
            // Each entry is two bytes: with 3 entries the extension length is 8 (list plus its own
            // two-byte length) and the list length is 6. Writing at lengthPosition overwrites the
            // reserved four bytes.
            writer.WriteUInt16((ushort)(num * 2 + 2));
            writer.WriteUInt16((ushort)(num * 2));
            // Restoring the end position keeps the next write from landing inside the entries.
            writer.Position = endPosition;
        }

        /// <summary>
        /// Returns how many entries it wrote, 0 or 1, so the caller can sum them for the length
        /// fields. A kind missing from the table, or a scheme not available in TLS 1.2, is skipped.
        /// </summary>
        private static int WriteSignatureScheme(SignatureAlgorithmKind kind, TlsBufferWriter writer, System.Collections.Generic.Dictionary<SignatureAlgorithmKind, TlsSignatureScheme> schemes)
        {
            Optional<TlsSignatureScheme> optional = DictionaryUtil.TryGetOptional<SignatureAlgorithmKind, TlsSignatureScheme>(schemes, kind);
            if (optional.IsEmpty)
            {
                return 0;
            }
            TlsSignatureScheme scheme = optional.GetValue();
            if (!scheme.IsAvailableInTLS12)
            {
                return 0;
            }
            writer.WriteUInt16((ushort)scheme.Code.GetValue());
            return 1;
        }

        public static bool WriteSupportedGroups(TlsBufferWriter writer, TlsProtocol protocol, TlsParameters parameters)
        {
            int startPosition = writer.Position;
            writer.WriteUInt16(10);
            int lengthPosition = writer.Position;
            writer.WriteUInt32(0u);
            int num = 0;
            // Array order is the order written. X25519 comes first so that it is already seen when
            // NistP521 is reached.
            NamedCurve[] array = new NamedCurve[7]
            {
                NamedCurve.X25519,
                NamedCurve.NistP256,
                NamedCurve.NistP384,
                NamedCurve.NistP521,
                NamedCurve.BrainpoolP256R1,
                NamedCurve.BrainpoolP384R1,
                NamedCurve.BrainpoolP512R1
            };
            bool skipNistP521 = parameters.SkipNistP521WithX25519;
            bool flag = false;
            NamedCurve[] array2 = array;
            foreach (NamedCurve curve in array2)
            {
                // When SkipNistP521WithX25519 is set and X25519 was enabled and written, NistP521
                // is left out. If X25519 is disabled, NistP521 is still offered.
                if (!skipNistP521 || !flag || curve != NamedCurve.NistP521)
                {
                    if (parameters.IsCurveEnabled(curve, protocol))
                    {
                        if (curve == NamedCurve.X25519)
                        {
                            flag = true;
                        }
                        writer.WriteUInt16((ushort)curve);
                        num++;
                    }
                }
            }
            int endPosition = writer.Position;
            writer.Position = lengthPosition;
            writer.WriteUInt16((ushort)(num * 2 + 2));
            writer.WriteUInt16((ushort)(num * 2));
            writer.Position = endPosition;
            // The lengths are patched even when nothing was written, but truncating the writer to
            // startPosition then removes the whole extension, type included, and false tells the
            // caller it was left out.
            if (num == 0)
            {
                writer.Length = startPosition;
                return false;
            }
            // With at least one group, a second extension of type 11 follows: length 2, a one-byte
            // list length of 1, and the single value 0.
            writer.WriteUInt16(11);
            writer.WriteUInt16(2);
            writer.WriteByte(1);
            writer.WriteByte(0);
            return true;
        }

        public static void WriteApplicationProtocols(TlsBufferWriter writer, string[] protocols)
        {
            // A null or empty list writes nothing, so the extension is left out of the hello.
            if (protocols != null && protocols.Length != 0)
            {
                ExtensionWriter.WriteStringList(writer, protocols);
            }
        }

        public static void WriteServerName(TlsBufferWriter writer, string serverName)
        {
            // A null or empty name writes nothing.
            if (serverName != null && serverName.Length > 0)
            {
                ExtensionWriter.WriteServerName(writer, serverName);
            }
        }

        public static byte[] PadSharedSecret(byte[] value, int bitLength, DiffieHellmanParameters parameters)
        {
            // The value is padded only when it is shorter than bitLength and the group passes
            // IsWellKnownGroup. Otherwise it is returned as given, the same array.
            if (value.Length * 8 < bitLength && IsWellKnownGroup(parameters))
            {
                // Rounds bits up to whole bytes. For example, bitLength 2048 gives 256, so a
                // 255-byte value (2040 bits) is padded on the left to 256 bytes.
                int num = bitLength + 7 >> 3;
                value = ByteArrayUtil.PadLeft(value, num);
            }
            return value;
        }

        /// <summary>
        /// The test holds only when P and G have the same length, longer than 8 bytes, and the
        /// first 8 bytes of G are all zero while the first 8 bytes of P are all 0xFF. The
        /// parameters are read through .Value, so a value must be present.
        /// </summary>
        private static bool IsWellKnownGroup(DiffieHellmanParameters? parameters)
        {
            bool result = false;
            byte[] p = parameters.Value.P;
            byte[] g = parameters.Value.G;
            if (p.Length == g.Length && p.Length > 8)
            {
                result = true;
                for (int i = 0; i < 8; i++)
                {
                    if (g[i] != 0 || p[i] != byte.MaxValue)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A curve is supported only if plelp.lvekb knows it and its OID is available for the
        /// protocol.
        /// </summary>
        public static bool IsCurveSupported(TlsProtocol protocol, NamedCurve curve)
        {
            TlsEllipticCurve ellipticCurve;
            string oid;
            string description;
            int size;
            // The description and size outputs are discarded; only the curve object and OID found
            // by the first call feed the protocol check, which runs only when the first call
            // succeeds.
            return galnovex.plelp.lvekb((galnovex.oirzl)curve, out ellipticCurve, out oid, out description, out size) && galnovex.plelp.qqned(protocol, ellipticCurve, oid);
        }

        public static NamedCurve GetCertificateCurve(Certificate certificate)
        {
            // Maps the certificate's curve OID to the matching NamedCurve. Any OID not listed
            // falls through to default(NamedCurve), the enum's zero value, so callers must not
            // treat that result as a matched curve.
            switch (certificate.GetCurveOid())
            {
                case "1.2.840.10045.3.1.7":
                    return NamedCurve.NistP256;
                case "1.3.132.0.34":
                    return NamedCurve.NistP384;
                case "1.3.132.0.35":
                    return NamedCurve.NistP521;
                case "1.3.36.3.3.2.8.1.1.7":
                    return NamedCurve.BrainpoolP256R1;
                case "1.3.36.3.3.2.8.1.1.11":
                    return NamedCurve.BrainpoolP384R1;
                case "1.3.36.3.3.2.8.1.1.13":
                    return NamedCurve.BrainpoolP512R1;
                default:
                    return default(NamedCurve);
            }
        }
    }
}
