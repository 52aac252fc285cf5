/*
 * A basic OCSP response (RFC 6960, 4.2.1): the response data, the signature algorithm, the
 * signature, and optional certificates in explicit [0] that help to check the signature. The
 * response data is kept as its encoding, the bytes the signature covers, and bcyuv decodes it
 * into uodjw. The building constructor signs the response data with the signer; it answers with
 * the given status in a first entry whose CertID carries only the SHA-1 hash of the responder's
 * name, with an empty key hash and serial number 0, as no more of the certificate reaches it,
 * followed by the other entries given. mlyvi checks the signature with a certificate's key.
 */
using System;
using System.Formats.Asn1;
using System.Security.Cryptography;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class ksngx : owhmv
	{
		private hpylg tbsResponseData;

		private alzhv responseData;

		private AlgorithmIdentifier signatureAlgorithm;

		private ojkzr signatureValue;

		private hpylg certificatesElement;

		private CertificateCollection certificates;

		internal ksngx()
		{
		}

		internal ksngx(gbgpv signer, DistinguishedName responderName, DateTime producedAt, yqinz status, gsadi[] otherResponses)
		{
			if (signer == null)
				throw new ArgumentNullException("signer");
			if (responderName == null)
				throw new ArgumentNullException("responderName");

			gsadi[] responses = new gsadi[1 + (otherResponses == null ? 0 : otherResponses.Length)];
			responses[0] = new gsadi(CreateCertId(responderName), status, producedAt);
			if (otherResponses != null)
				Array.Copy(otherResponses, 0, responses, 1, otherResponses.Length);

			this.responseData = new alzhv(responderName, producedAt, responses);
			this.signatureAlgorithm = signer.pzqwn;

			byte[] tbs = gqxtn.gelyr(responseData);
			this.tbsResponseData = new hpylg(tbs);
			this.signatureValue = new ojkzr(signer.hjozf(tbs), 0);
		}

		/// <summary>
		/// CertID ::= SEQUENCE { hashAlgorithm, issuerNameHash, issuerKeyHash, serialNumber }, with
		/// SHA-1 over the encoded name.
		/// </summary>
		private static byte[] CreateCertId(DistinguishedName name)
		{
			byte[] nameHash = SHA1.HashData(gqxtn.gelyr(new pkfgt(name)));

			AsnWriter writer = new AsnWriter(AsnEncodingRules.DER);
			using (writer.PushSequence())
			{
				using (writer.PushSequence())
				{
					writer.WriteObjectIdentifier("1.3.14.3.2.26");
					writer.WriteNull();
				}
				writer.WriteOctetString(nameHash);
				writer.WriteOctetString(new byte[0]);
				writer.WriteInteger(0);
			}
			return writer.Encode();
		}

		/// <summary>
		/// Gets the response data.
		/// </summary>
		public alzhv uodjw
		{
			get { return responseData; }
		}

		/// <summary>
		/// Gets the signature algorithm.
		/// </summary>
		public AlgorithmIdentifier ifztu
		{
			get { return signatureAlgorithm; }
		}

		/// <summary>
		/// Gets the certificates attached to the response, or null when there are none.
		/// </summary>
		public CertificateCollection nnqbu
		{
			get { return certificates; }
		}

		/// <summary>
		/// Returns whether the signature over the response data verifies with the certificate's
		/// key; an unsupported algorithm or a malformed signature does not verify.
		/// </summary>
		public bool mlyvi(Certificate signer)
		{
			if (signer == null)
				throw new ArgumentNullException("signer");

			try
			{
				SignatureParameters signParams = new SignatureParameters();
				signParams.HashAlgorithm = signatureAlgorithm.idgim(true);
				signParams.Format = SignatureFormat.Pkcs;

				return signer.VerifyMessage(tbsResponseData.qkwyu, signatureValue.sqhje, signParams);
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			switch (index)
			{
				case 0:
					tbsResponseData = new hpylg();
					return tbsResponseData;
				case 1:
					signatureAlgorithm = new AlgorithmIdentifier();
					return signatureAlgorithm;
				case 2:
					signatureValue = new ojkzr();
					return signatureValue;
				case 0x10000:
					certificatesElement = new hpylg();
					return new vcwtl(certificatesElement, 0);
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (tbsResponseData == null)
				throw new CryptographicException("TBSResponseData not found in BasicOcspResponse.");

			if (signatureAlgorithm == null)
				throw new CryptographicException("SignatureAlgorithm not found in BasicOcspResponse.");

			if (signatureValue == null)
				throw new CryptographicException("Signature not found in BasicOcspResponse.");

			responseData = new alzhv();
			kpdfr.euagg(responseData, tbsResponseData.qkwyu);

			if (certificatesElement != null)
			{
				// certs ::= SEQUENCE OF Certificate; each one is loaded from its encoding.
				certificates = new CertificateCollection();
				AsnReader reader = new AsnReader(certificatesElement.qkwyu, AsnEncodingRules.BER);
				AsnReader sequence = reader.ReadSequence();
				reader.ThrowIfNotEmpty();
				while (sequence.HasData)
					certificates.Add(new Certificate(sequence.ReadEncodedValue().ToArray()));
			}
		}

		void owhmv.bbgut(gqxtn coder)
		{
			coder.mbjqr(new owhmv[]
			{
				tbsResponseData,
				signatureAlgorithm,
				signatureValue,
				certificatesElement == null ? null : new vcwtl(certificatesElement, 0),
			});
		}
	}
}
