/*
 * Builds a throwaway P-256 root CA and a leaf it signs, then tests several library features
 * against them: CertificateChain validation, CertificateVerifier verdicts, CRL and issuing
 * distribution point decoding, and reading back the leaf's CRL distribution point. Each test makes
 * its certificates fresh with .NET CertificateRequest and passes them to the library as raw DER.
 * The trust test adds the root to the current user's Root store only for the duration of one
 * validation.
 */
using System;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography.Pkcs;
using Xunit;

namespace Security.Tests
{
	public class CertificateChainTests
	{
		/// <summary>
		/// MakeLeaf writes this URL into every leaf, and CrlDistributionPointUrlIsReadBack expects
		/// to read it back.
		/// </summary>
		private const string CrlUrl = "http://crl.test/root.crl";

		private static X509Certificate2 MakeCa(ECDsa key)
		{
			CertificateRequest request = new CertificateRequest("CN=Test Root CA, O=Test", key, HashAlgorithmName.SHA256);
			// Marks the root as a CA with no path length limit, in a critical extension; validity
			// starts a day back so the certificate is already valid when the test runs.
			request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
			return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
		}

		private static X509Certificate2 MakeLeaf(X509Certificate2 ca, ECDsa key)
		{
			CertificateRequest request = new CertificateRequest("CN=server.test, O=Test", key, HashAlgorithmName.SHA256);
			request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));

			// CRLDistributionPoints: one point whose explicit [0] name holds a fullName [0] with a URI [6].
			AsnWriter writer = new AsnWriter(AsnEncodingRules.DER);
			writer.PushSequence();
			writer.PushSequence();
			// Each Push is closed by a Pop with the same tag, innermost first, so the four levels
			// nest as the comment above describes.
			writer.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true));
			writer.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true));
			writer.WriteCharacterString(UniversalTagNumber.IA5String, CrlUrl, new Asn1Tag(TagClass.ContextSpecific, 6));
			writer.PopSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true));
			writer.PopSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true));
			writer.PopSequence();
			writer.PopSequence();
			// Added as a non-critical extension under the CRL distribution points OID.
			request.CertificateExtensions.Add(new X509Extension("2.5.29.31", writer.Encode(), false));

			// The leaf is valid for 10 days, inside the root's 30, and gets the fixed serial
			// number 1, 2, 3, 4.
			return request.Create(ca, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(10), new byte[] { 1, 2, 3, 4 });
		}

		[Fact]
		public void ChainIsValidOnlyOnceItsRootIsTrusted()
		{
			using (ECDsa caKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (ECDsa leafKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 ca = MakeCa(caKey))
			using (X509Certificate2 leaf = MakeLeaf(ca, leafKey))
			{
				CertificateChain chain = new CertificateChain(new Certificate(leaf.RawData), new Certificate(ca.RawData));

				// With a null engine the root is not trusted; the status equals RootNotTrusted
				// alone, so nothing else in the chain failed. Revocation is skipped so the leaf's
				// CRL point is not consulted.
				ValidationResult untrusted = chain.Validate("server.test", ValidationOptions.SkipRevocationCheck, null);
				Assert.False(untrusted.Valid);
				Assert.Equal(ValidationStatus.RootNotTrusted, untrusted.Status);

				// The root is re-created from RawData so the store receives the certificate
				// without its private key.
				using (X509Certificate2 publicCa = new X509Certificate2(ca.RawData))
				using (X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
				{
					store.Open(OpenFlags.ReadWrite);
					store.Add(publicCa);
					try
					{
						ValidationResult trusted = chain.Validate("server.test", ValidationOptions.SkipRevocationCheck, CertificateChainEngine.CurrentUser);
						Assert.True(trusted.Valid);
						// Status 0 means no problem flag is set.
						Assert.Equal((ValidationStatus)0, trusted.Status);
					}
					finally
					{
						// Removing in finally leaves the current user's Root store as it was even
						// when an assertion above fails.
						store.Remove(publicCa);
					}
				}
			}
		}

		[Fact]
		public void LeafWithTamperedSignatureIsRefused()
		{
			using (ECDsa caKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (ECDsa leafKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 ca = MakeCa(caKey))
			using (X509Certificate2 leaf = MakeLeaf(ca, leafKey))
			{
				// The last byte belongs to the signature's s value, so the encoding stays well formed.
				byte[] tampered = leaf.RawData;
				tampered[tampered.Length - 1] ^= 1;
				CertificateChain chain = new CertificateChain(new Certificate(tampered), new Certificate(ca.RawData));

				ValidationResult result = chain.Validate(null, ValidationOptions.SkipRevocationCheck, null);

				Assert.False(result.Valid);
				// The status is tested with a mask because the untrusted root also adds
				// RootNotTrusted alongside SignatureNotValid.
				Assert.True((result.Status & ValidationStatus.SignatureNotValid) != 0);
			}
		}

		[Fact]
		public void DefaultVerifierTurnsValidationProblemsIntoVerdicts()
		{
			using (ECDsa caKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (ECDsa leafKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 ca = MakeCa(caKey))
			using (X509Certificate2 leaf = MakeLeaf(ca, leafKey))
			{
				byte[] tampered = leaf.RawData;
				tampered[tampered.Length - 1] ^= 1;
				// untrusted pairs the genuine leaf with the root, forged the altered leaf; Default
				// must tell an unknown root (UnknownAuthority) from a bad signature or an empty
				// chain (Bad), while AcceptAll accepts even the forged chain.
				CertificateChain untrusted = new CertificateChain(new Certificate(leaf.RawData), new Certificate(ca.RawData));
				CertificateChain forged = new CertificateChain(new Certificate(tampered), new Certificate(ca.RawData));

				Assert.Equal(TlsCertificateAcceptance.UnknownAuthority, CertificateVerifier.Default.Verify(null, "server.test", untrusted));
				Assert.Equal(TlsCertificateAcceptance.Bad, CertificateVerifier.Default.Verify(null, "server.test", forged));
				Assert.Equal(TlsCertificateAcceptance.Bad, CertificateVerifier.Default.Verify(null, "server.test", new CertificateChain()));
				Assert.Equal(TlsCertificateAcceptance.Accepted, CertificateVerifier.AcceptAll.Verify(null, "server.test", forged));
			}
		}

		[Fact]
		public void RevocationListEntryIsDecoded()
		{
			using (ECDsa caKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 ca = MakeCa(caKey))
			{
				DateTimeOffset revoked = new DateTimeOffset(2026, 1, 2, 3, 4, 5, TimeSpan.Zero);
				CertificateRevocationListBuilder builder = new CertificateRevocationListBuilder();
				builder.AddEntry(new byte[] { 1, 2, 3, 4 }, revoked, X509RevocationReason.KeyCompromise);
				// The root signs the CRL with CRL number 1 and a next update a week ahead; the
				// entry's issuer, date and reason are read back below.
				byte[] encoded = builder.Build(ca, 1, DateTimeOffset.UtcNow.AddDays(7), HashAlgorithmName.SHA256);

				CertificateRevocationList crl = new CertificateRevocationList();
				galnovex.kpdfr.euagg(crl, encoded);
				// The full CRL is decoded with euagg and gpggb is then called on it, before its
				// inner part is decoded on its own.
				crl.gpggb();

				// Reads the outer SEQUENCE and takes its first element whole, the to-be-signed
				// list, as the DER that CertificateRevocationListInfo decodes.
				byte[] tbs = new AsnReader(encoded, AsnEncodingRules.DER).ReadSequence().ReadEncodedValue().ToArray();
				galnovex.CertificateRevocationListInfo info = new galnovex.CertificateRevocationListInfo();
				galnovex.kpdfr.euagg(info, tbs);

				Assert.Equal(new DistinguishedName(ca.SubjectName.RawData), info.Issuer);
				Assert.Single(info.RevokedCertificates);
				Assert.Equal(revoked.UtcDateTime, info.RevokedCertificates[0].RevocationDate);
				Assert.Equal(RevocationReason.KeyCompromise, info.RevokedCertificates[0].GetRevocationReason());
			}
		}

		[Fact]
		public void IssuingDistributionPointWithImplicitTagsIsRead()
		{
			// onlyContainsUserCerts [1] TRUE, onlySomeReasons [3] keyCompromise and cACompromise.
			byte[] encoded = { 0x30, 0x07, 0x81, 0x01, 0xFF, 0x83, 0x02, 0x05, 0x60 };
			galnovex.IssuingDistributionPointNode point = new galnovex.IssuingDistributionPointNode();
			galnovex.kpdfr.euagg(point, encoded);

			Assert.True(point.OnlyContainsUserCertificates);
			// The expected flags equal the content byte after the unused-bits count, taken as is
			// without shifting.
			Assert.Equal((galnovex.dyazz)0x60, point.OnlySomeReasons);
		}

		[Fact]
		public void CrlDistributionPointUrlIsReadBack()
		{
			using (ECDsa caKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (ECDsa leafKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 ca = MakeCa(caKey))
			using (X509Certificate2 leaf = MakeLeaf(ca, leafKey))
			{
				CrlDistributionPointCollection points = new Certificate(leaf.RawData).GetCrlDistributionPoints();

				Assert.Single(points);
				Assert.Equal(CrlUrl, points[0].Url);
				Assert.Equal(new[] { CrlUrl }, points[0].GetUrls());
				// A certificate without the extension gives null, not an empty collection.
				Assert.Null(new Certificate(ca.RawData).GetCrlDistributionPoints());
			}
		}
	}
}
