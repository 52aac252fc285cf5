/*
 * Builds a DER OCSP response by hand with System.Formats.Asn1, then parses it with OcspResponse
 * and checks its status and its signature check. MakeResponseData writes the ResponseData naming a
 * freshly self-signed responder. The test signs those exact bytes with the responder's ECDSA key,
 * wraps them in BasicOCSPResponse and then in the outer OCSPResponse. Validate must return status
 * 0 when given the responder certificate.
 */
using System;
using System.Formats.Asn1;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using galnovex;
using Rebex.Security.Certificates;
using Xunit;

namespace Security.Tests
{
	public class OcspTests
	{
		/// <summary>
		/// Context-specific constructed tags [0] and [1], used as the EXPLICIT wrappers in the
		/// response structures.
		/// </summary>
		private static readonly Asn1Tag Explicit0 = new Asn1Tag(TagClass.ContextSpecific, 0, true);
		private static readonly Asn1Tag Explicit1 = new Asn1Tag(TagClass.ContextSpecific, 1, true);

		// ResponseData: responder by name [1], producedAt, one SingleResponse whose status is revoked [1].
		private static byte[] MakeResponseData(X509Certificate2 responder)
		{
			AsnWriter writer = new AsnWriter(AsnEncodingRules.DER);
			writer.PushSequence();
			writer.PushSequence(Explicit1);
			writer.WriteEncodedValue(responder.SubjectName.RawData);
			writer.PopSequence(Explicit1);
			writer.WriteGeneralizedTime(DateTimeOffset.UtcNow, true);
			// Opens the responses list, its only SingleResponse, and the CertID; the two hashes
			// are 20 zero bytes and the serial is 1234, so the entry is not tied to the responder
			// certificate.
			writer.PushSequence();
			writer.PushSequence();
			writer.PushSequence();
			writer.PushSequence();
			writer.WriteObjectIdentifier("1.3.14.3.2.26");
			writer.WriteNull();
			writer.PopSequence();
			writer.WriteOctetString(new byte[20]);
			writer.WriteOctetString(new byte[20]);
			writer.WriteInteger(1234);
			writer.PopSequence();
			writer.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 1, true));
			// Revocation time two days back, then the reason keyCompromise inside [0], all nested
			// in the revoked [1] choice.
			writer.WriteGeneralizedTime(DateTimeOffset.UtcNow.AddDays(-2), true);
			writer.PushSequence(Explicit0);
			writer.WriteEnumeratedValue(X509RevocationReason.KeyCompromise);
			writer.PopSequence(Explicit0);
			writer.PopSequence(new Asn1Tag(TagClass.ContextSpecific, 1, true));
			// thisUpdate, one hour back, follows certStatus as the SingleResponse field order
			// requires.
			writer.WriteGeneralizedTime(DateTimeOffset.UtcNow.AddHours(-1), true);
			writer.PopSequence();
			writer.PopSequence();
			writer.PopSequence();
			return writer.Encode();
		}

		[Fact]
		public void SignedBasicResponseIsReadBackAndVerifiesWithTheResponderKey()
		{
			using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 responder = new CertificateRequest("CN=Test OCSP CA, O=Test", key, HashAlgorithmName.SHA256)
				.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30)))
			{
				byte[] responseData = MakeResponseData(responder);

				// BasicOCSPResponse: response data, ecdsa-with-SHA256, signature BIT STRING.
				AsnWriter basic = new AsnWriter(AsnEncodingRules.DER);
				basic.PushSequence();
				basic.WriteEncodedValue(responseData);
				basic.PushSequence();
				basic.WriteObjectIdentifier("1.2.840.10045.4.3.2");
				basic.PopSequence();
				// The signature covers the same responseData array embedded above, in DER-sequence
				// form, so Validate checks the bytes exactly as written.
				basic.WriteBitString(key.SignData(responseData, HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence));
				basic.PopSequence();

				// OCSPResponse: successful (0), responseBytes [0] with id-pkix-ocsp-basic.
				AsnWriter writer = new AsnWriter(AsnEncodingRules.DER);
				writer.PushSequence();
				writer.WriteEnumeratedValue(ixdho.Success);
				writer.PushSequence(Explicit0);
				writer.PushSequence();
				writer.WriteObjectIdentifier("1.3.6.1.5.5.7.48.1.1");
				writer.WriteOctetString(basic.Encode());
				writer.PopSequence();
				writer.PopSequence(Explicit0);
				writer.PopSequence();

				OcspResponse response = OcspResponse.Parse(new MemoryStream(writer.Encode()));

				Assert.NotNull(response);
				Assert.Equal(ixdho.Success, response.Status);
				// Validate gets the responder certificate rebuilt from its raw DER; the test
				// expects a status of 0.
				Assert.Equal((ValidationStatus)0, response.Validate(new Certificate(responder.RawData), null, false, null));
			}
		}
	}
}
