/*
 * Encodes the extensions of a self-signed .NET certificate as a DER Extensions SEQUENCE. It then
 * checks that CertificateExtensionCollection decodes it entry by entry, finds extensions by OID
 * and writes back identical bytes. It also checks that truncated input and a malformed OID are
 * refused.
 */
using System;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.Asn1;
using Rebex.Security.Certificates;
using Xunit;

namespace Security.Tests
{
	public class CertificateExtensionCollectionTests
	{
		private static X509Certificate2 MakeCertificate()
		{
			using (RSA key = RSA.Create(2048))
			{
				var request = new CertificateRequest("CN=test.example", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				// Basic constraints is critical while key usage and the subject alternative name
				// are not, which the lookups in the first test rely on.
				request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, true, 1, true));
				request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.DigitalSignature, false));
				var names = new SubjectAlternativeNameBuilder();
				names.AddDnsName("test.example");
				request.CertificateExtensions.Add(names.Build());
				return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
			}
		}

		private static byte[] EncodeExtensions(X509Certificate2 certificate)
		{
			var writer = new AsnWriter(AsnEncodingRules.DER);
			using (writer.PushSequence())
			{
				foreach (X509Extension extension in certificate.Extensions)
				{
					using (writer.PushSequence())
					{
						writer.WriteObjectIdentifier(extension.Oid.Value);
						// DER omits a critical flag of FALSE as a DEFAULT value, so the BOOLEAN is
						// written only for critical extensions; this keeps der byte-identical to
						// what DerWrite must produce.
						if (extension.Critical)
							writer.WriteBoolean(true);
						writer.WriteOctetString(extension.RawData);
					}
				}
			}
			return writer.Encode();
		}

		[Fact]
		public void ExtensionsAreDecodedAndEncodedBack()
		{
			X509Certificate2 certificate = MakeCertificate();
			byte[] der = EncodeExtensions(certificate);

			var collection = new CertificateExtensionCollection(der);

			Assert.Equal(certificate.Extensions.Count, collection.Count);
			for (int i = 0; i < collection.Count; i++)
			{
				Assert.Equal(certificate.Extensions[i].Oid.Value, collection[i].Oid);
				Assert.Equal(certificate.Extensions[i].Critical, collection[i].Critical);
				Assert.Equal(certificate.Extensions[i].RawData, collection[i].Value);
			}

			CertificateExtension basicConstraints = collection["2.5.29.19"];
			Assert.True(basicConstraints.Critical);
			Assert.False(collection["2.5.29.17"].Critical);
			// Looking up an OID that is not present gives null rather than throwing.
			Assert.Null(collection["1.2.3.4"]);

			var output = new Asn1Internal.Asn1Writer();
			((Asn1CryptoMethods)collection).DerWrite(new DerWriter(output));
			Assert.Equal(der, output.ToArray());
		}

		[Fact]
		public void MalformedDataIsRefused()
		{
			byte[] der = EncodeExtensions(MakeCertificate());
			// Cutting off the last 3 bytes leaves lengths that claim more data than remains, which
			// must raise CryptographicException.
			Assert.Throws<CryptographicException>(() => new CertificateExtensionCollection(der.AsSpan(0, der.Length - 3).ToArray()));
			// "1..2" has an empty arc, so the indexer throws FormatException instead of returning
			// null.
			Assert.Throws<FormatException>(() => ExtensionByOid("1..2"));
		}

		private static CertificateExtension ExtensionByOid(string oid)
		{
			// Each call builds a new certificate with a fresh RSA key.
			return new CertificateExtensionCollection(EncodeExtensions(MakeCertificate()))[oid];
		}
	}
}
