/*
 * Base of the TLS 1.3 certificate services: turns a chain into Certificate message entries and
 * back, signs and checks CertificateVerify content (RFC 8446 4.4.3) with the certificate's key,
 * and tells which signature schemes a certificate's key and its issuer's signature use. Choosing
 * and accepting chains is left to the subclass.
 */
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Security.Cryptography;
using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal abstract class onntf : hqhmq
	{
		private const jhjqd RsaPkcs1Sha1 = (jhjqd)0x0201;
		private const jhjqd EcdsaSha1 = (jhjqd)0x0203;
		private const jhjqd RsaPkcs1Sha256 = (jhjqd)0x0401;
		private const jhjqd EcdsaSecp256r1Sha256 = (jhjqd)0x0403;
		private const jhjqd RsaPkcs1Sha384 = (jhjqd)0x0501;
		private const jhjqd EcdsaSecp384r1Sha384 = (jhjqd)0x0503;
		private const jhjqd RsaPkcs1Sha512 = (jhjqd)0x0601;
		private const jhjqd EcdsaSecp521r1Sha512 = (jhjqd)0x0603;
		private const jhjqd RsaPssPssSha256 = (jhjqd)0x0809;
		private const jhjqd RsaPssPssSha384 = (jhjqd)0x080A;
		private const jhjqd RsaPssPssSha512 = (jhjqd)0x080B;

		private const string P256Oid = "1.2.840.10045.3.1.7";
		private const string P384Oid = "1.3.132.0.34";
		private const string P521Oid = "1.3.132.0.35";

		private const string ServerContext = "TLS 1.3, server CertificateVerify";
		private const string ClientContext = "TLS 1.3, client CertificateVerify";

		/// <summary>
		/// The signature schemes this service can check, in order of preference: those allowed in
		/// a TLS 1.3 CertificateVerify first, then RSA PKCS #1 v1.5, which only certificates use.
		/// </summary>
		public static readonly jhjqd[] bvwul = new jhjqd[]
		{
			EcdsaSecp256r1Sha256,
			EcdsaSecp384r1Sha384,
			EcdsaSecp521r1Sha512,
			jhjqd.hbogs,
			jhjqd.uskgw,
			jhjqd.uykmj,
			jhjqd.vlwul,
			RsaPkcs1Sha256,
			RsaPkcs1Sha384,
			RsaPkcs1Sha512,
		};

		private readonly yymrw disposed = new yymrw();

		/// <summary>
		/// The Certificate message entries for chain: the leaf alone (bptku), the chain without a
		/// trailing self-signed root (bmiud) or the chain as supplied (houqn). A null chain or one
		/// without a leaf gives no entries.
		/// </summary>
		public static twqcv<rnyyq> ytuli(CertificateChain chain, bjshz mode)
		{
			if (chain == null || chain.LeafCertificate == null)
			{
				return twqcv<rnyyq>.nmkwy;
			}
			int count;
			switch (mode)
			{
			case bjshz.bptku:
				count = 1;
				break;
			case bjshz.bmiud:
				count = chain.Count;
				if (count > 1 && onntf.IsSelfIssued(chain[count - 1]))
				{
					count--;
				}
				break;
			case bjshz.houqn:
				count = chain.Count;
				break;
			default:
				throw new ArgumentOutOfRangeException("mode");
			}
			rnyyq[] entries = new rnyyq[count];
			for (int i = 0; i < count; i++)
			{
				entries[i] = new rnyyq(igipt.tttge, twqcv<byte>.nmkwy, chain[i].GetRawCertData(), zyngk.btdla);
			}
			return entries;
		}

		/// <summary>
		/// The TLS 1.3 schemes the certificate's key can sign with; includeLegacy adds the RSA
		/// PKCS #1 v1.5 schemes for an RSA key. An ECDSA key gives the one scheme of its curve.
		/// </summary>
		public static IEnumerable<jhjqd> ffwka(Certificate certificate, bool includeLegacy)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			List<jhjqd> schemes = new List<jhjqd>();
			switch (certificate.KeyAlgorithm)
			{
			case KeyAlgorithm.RSA:
				schemes.Add(jhjqd.uskgw);
				schemes.Add(jhjqd.uykmj);
				schemes.Add(jhjqd.vlwul);
				if (includeLegacy)
				{
					schemes.Add(RsaPkcs1Sha256);
					schemes.Add(RsaPkcs1Sha384);
					schemes.Add(RsaPkcs1Sha512);
				}
				break;
			case KeyAlgorithm.ECDsa:
				switch (certificate.GetCurveOid())
				{
				case P256Oid:
					schemes.Add(EcdsaSecp256r1Sha256);
					break;
				case P384Oid:
					schemes.Add(EcdsaSecp384r1Sha384);
					break;
				case P521Oid:
					schemes.Add(EcdsaSecp521r1Sha512);
					break;
				}
				break;
			case KeyAlgorithm.ED25519:
				schemes.Add(jhjqd.hbogs);
				break;
			}
			return schemes;
		}

		/// <summary>
		/// The scheme the certificate at index is signed with, read from its signature algorithm;
		/// RSASSA-PSS counts as rsa_pss_pss only when the issuer's certificate is in the chain and
		/// its key is not an rsaEncryption key. tfphy when the algorithm has no scheme.
		/// </summary>
		public static jhjqd vvkwx(CertificateChain chain, int index)
		{
			if (chain == null)
			{
				throw new ArgumentNullException("chain");
			}
			Certificate certificate = chain[index];
			try
			{
				AsnReader reader = new AsnReader(certificate.GetRawCertData(), AsnEncodingRules.BER).ReadSequence();
				reader.ReadEncodedValue();
				AsnReader algorithm = reader.ReadSequence();
				switch (algorithm.ReadObjectIdentifier())
				{
				case "1.2.840.113549.1.1.5":
					return RsaPkcs1Sha1;
				case "1.2.840.113549.1.1.11":
					return RsaPkcs1Sha256;
				case "1.2.840.113549.1.1.12":
					return RsaPkcs1Sha384;
				case "1.2.840.113549.1.1.13":
					return RsaPkcs1Sha512;
				case "1.2.840.10045.4.1":
					return EcdsaSha1;
				case "1.2.840.10045.4.3.2":
					return EcdsaSecp256r1Sha256;
				case "1.2.840.10045.4.3.3":
					return EcdsaSecp384r1Sha384;
				case "1.2.840.10045.4.3.4":
					return EcdsaSecp521r1Sha512;
				case "1.3.101.112":
					return jhjqd.hbogs;
				case "1.3.101.113":
					return jhjqd.awzln;
				case "1.2.840.113549.1.1.10":
					bool pssKey = index + 1 < chain.Count && chain[index + 1].KeyAlgorithm != KeyAlgorithm.RSA;
					switch (onntf.ReadPssHash(algorithm))
					{
					case "2.16.840.1.101.3.4.2.1":
						return pssKey ? RsaPssPssSha256 : jhjqd.uskgw;
					case "2.16.840.1.101.3.4.2.2":
						return pssKey ? RsaPssPssSha384 : jhjqd.uykmj;
					case "2.16.840.1.101.3.4.2.3":
						return pssKey ? RsaPssPssSha512 : jhjqd.vlwul;
					default:
						return jhjqd.tfphy;
					}
				default:
					return jhjqd.tfphy;
				}
			}
			catch (AsnContentException)
			{
				return jhjqd.tfphy;
			}
		}

		/// <summary>
		/// Whether the scheme is one of the legacy SHA-1 schemes (rsa_pkcs1_sha1, ecdsa_sha1),
		/// which RFC 8446 leaves only for certificates and advises against.
		/// </summary>
		public static bool hnjms(jhjqd scheme)
		{
			return scheme == RsaPkcs1Sha1 || scheme == EcdsaSha1;
		}

		twqcv<rnyyq> hqhmq.ytuli(CertificateChain chain, bjshz mode)
		{
			return onntf.ytuli(chain, mode);
		}

		public abstract twqcv<rnyyq> qnfzu(CertificateChain chain);

		/// <summary>
		/// Signs the CertificateVerify content for transcriptHash with the first of the offered
		/// schemes that the certificate's key supports in TLS 1.3; usage is the signing side.
		/// </summary>
		public virtual ogpgi kqsni(Certificate certificate, IEnumerable<jhjqd> algorithms, twqcv<byte> transcriptHash, ectur usage)
		{
			this.vkptr();
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			if (algorithms == null)
			{
				throw new ArgumentNullException("algorithms");
			}
			byte[] content = onntf.GetSignedContent(transcriptHash, usage == ectur.lqnch);
			List<jhjqd> keySchemes = new List<jhjqd>(onntf.ffwka(certificate, false));
			foreach (jhjqd scheme in algorithms)
			{
				if (keySchemes.Contains(scheme) && this.pjdtw(scheme))
				{
					byte[] signature = certificate.SignMessage(content, onntf.GetParameters(scheme));
					return new ogpgi(signature, scheme);
				}
			}
			throw new TlsException(mdqmh.wjczb, "No signature scheme offered by the peer can be used with the certificate's key.");
		}

		/// <summary>
		/// Builds a chain from X.509 entries; empty when there are none, an entry is a raw public
		/// key or a certificate cannot be decoded.
		/// </summary>
		public virtual rhmoy<CertificateChain> ltxcc(twqcv<rnyyq> entries)
		{
			this.vkptr();
			if (entries.Length == 0)
			{
				return rhmoy<CertificateChain>.tlfzp;
			}
			CertificateChain chain = new CertificateChain();
			try
			{
				for (int i = 0; i < entries.Length; i++)
				{
					rnyyq entry = entries[i];
					if (entry.yrcdc != igipt.tttge)
					{
						chain.Dispose();
						return rhmoy<CertificateChain>.tlfzp;
					}
					chain.Add(new Certificate(entry.fcyiz.ladlc()));
				}
			}
			catch (Exception ex) when (ex is CryptographicException || ex is AsnContentException || ex is ArgumentException)
			{
				chain.Dispose();
				return rhmoy<CertificateChain>.tlfzp;
			}
			return chain;
		}

		/// <summary>
		/// Checks the peer's signature over the CertificateVerify content for transcriptHash with
		/// the certificate's public key; usage is the checking side, so the content names the
		/// other one. A scheme the key or TLS 1.3 does not allow gives false.
		/// </summary>
		public virtual bool xofwf(Certificate certificate, twqcv<byte> signature, jhjqd algorithm, twqcv<byte> transcriptHash, ectur usage)
		{
			this.vkptr();
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			if (!this.pjdtw(algorithm) || !new List<jhjqd>(onntf.ffwka(certificate, false)).Contains(algorithm))
			{
				return false;
			}
			byte[] content = onntf.GetSignedContent(transcriptHash, usage == ectur.dkeav);
			try
			{
				return certificate.VerifyMessage(content, signature.ladlc(), onntf.GetParameters(algorithm));
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		public abstract rhmoy<CertificateChain> qouim(twqcv<DistinguishedName> issuers);

		public abstract rhmoy<CertificateChain> gvvbx(twqcv<CertificateChain> chains, twqcv<jhjqd> requestedSchemes, twqcv<jhjqd> supportedSchemes);

		public abstract TlsCertificateAcceptance mefja(CertificateChain chain, cqquw serverName);

		/// <summary>
		/// The certificate authorities a server names in its CertificateRequest; none by default.
		/// </summary>
		public virtual twqcv<DistinguishedName> lxhvh(cqquw serverName)
		{
			this.vkptr();
			return twqcv<DistinguishedName>.nmkwy;
		}

		/// <summary>
		/// Whether a CertificateVerify may use the scheme: the TLS 1.3 schemes this service can
		/// sign and check (ECDSA, rsa_pss_rsae and Ed25519).
		/// </summary>
		public virtual bool pjdtw(jhjqd algorithm)
		{
			switch (algorithm)
			{
			case EcdsaSecp256r1Sha256:
			case EcdsaSecp384r1Sha384:
			case EcdsaSecp521r1Sha512:
			case jhjqd.uskgw:
			case jhjqd.uykmj:
			case jhjqd.vlwul:
			case jhjqd.hbogs:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Whether the key of the chain's leaf can make a TLS 1.3 signature with the scheme.
		/// </summary>
		public virtual bool qvqfb(CertificateChain chain, jhjqd algorithm)
		{
			if (chain == null || chain.LeafCertificate == null)
			{
				return false;
			}
			return new List<jhjqd>(onntf.ffwka(chain.LeafCertificate, false)).Contains(algorithm);
		}

		public void Dispose()
		{
			if (this.disposed.xwqpj())
			{
				this.Dispose(true);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Throws ObjectDisposedException once the service is disposed.
		/// </summary>
		protected void vkptr()
		{
			if (this.disposed.ybhbw)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}
		}

		/// <summary>
		/// 64 spaces, the context string of the signing side, a zero byte and the transcript hash
		/// (RFC 8446 4.4.3).
		/// </summary>
		private static byte[] GetSignedContent(twqcv<byte> transcriptHash, bool signedByClient)
		{
			string context = signedByClient ? ClientContext : ServerContext;
			byte[] content = new byte[64 + context.Length + 1 + transcriptHash.Length];
			for (int i = 0; i < 64; i++)
			{
				content[i] = 0x20;
			}
			System.Text.Encoding.ASCII.GetBytes(context, 0, context.Length, content, 64);
			transcriptHash.ozscp(new twqcv<byte>(content, 64 + context.Length + 1));
			return content;
		}

		private static SignatureParameters GetParameters(jhjqd scheme)
		{
			SignatureParameters parameters = new SignatureParameters();
			switch (scheme)
			{
			case EcdsaSecp256r1Sha256:
				parameters.HashAlgorithm = HashingAlgorithmId.SHA256;
				parameters.Format = SignatureFormat.Pkcs;
				break;
			case EcdsaSecp384r1Sha384:
				parameters.HashAlgorithm = HashingAlgorithmId.SHA384;
				parameters.Format = SignatureFormat.Pkcs;
				break;
			case EcdsaSecp521r1Sha512:
				parameters.HashAlgorithm = HashingAlgorithmId.SHA512;
				parameters.Format = SignatureFormat.Pkcs;
				break;
			case jhjqd.uskgw:
				parameters.HashAlgorithm = HashingAlgorithmId.SHA256;
				parameters.PaddingScheme = SignaturePaddingScheme.Pss;
				break;
			case jhjqd.uykmj:
				parameters.HashAlgorithm = HashingAlgorithmId.SHA384;
				parameters.PaddingScheme = SignaturePaddingScheme.Pss;
				break;
			case jhjqd.vlwul:
				parameters.HashAlgorithm = HashingAlgorithmId.SHA512;
				parameters.PaddingScheme = SignaturePaddingScheme.Pss;
				break;
			case jhjqd.hbogs:
				parameters.HashAlgorithm = HashingAlgorithmId.SHA512;
				break;
			default:
				throw new ArgumentException("scheme");
			}
			return parameters;
		}

		/// <summary>
		/// The hash OID of RSASSA-PSS-params; SHA-1 when absent (RFC 4055).
		/// </summary>
		private static string ReadPssHash(AsnReader algorithm)
		{
			const string Sha1Oid = "1.3.14.3.2.26";
			if (!algorithm.HasData)
			{
				return Sha1Oid;
			}
			AsnReader parameters = algorithm.ReadSequence();
			System.Formats.Asn1.Asn1Tag hashTag = new System.Formats.Asn1.Asn1Tag(TagClass.ContextSpecific, 0, true);
			if (!parameters.HasData || !parameters.PeekTag().HasSameClassAndValue(hashTag))
			{
				return Sha1Oid;
			}
			return parameters.ReadSequence(hashTag).ReadSequence().ReadObjectIdentifier();
		}

		private static bool IsSelfIssued(Certificate certificate)
		{
			return certificate.GetSubject().Equals(certificate.GetIssuer());
		}
	}
}
