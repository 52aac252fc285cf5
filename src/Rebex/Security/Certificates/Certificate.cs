using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.IO;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Asn1Internal;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Internal;
using Asn1Tag = Rebex.Internal.Asn1Tag;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents an X.509 certificate: its DER encoding, the fields of its TBSCertificate and an
	/// optional associated private key.
	/// </summary>
	/// <remarks>
	/// A certificate made by the parameterless constructor is filled through its
	/// <see cref="Asn1ElementBuilder"/> implementation while <see cref="BerDecoder"/> decodes a
	/// collection; it receives the elements inside the outer Certificate SEQUENCE and re-encodes
	/// them when the certificate is first read.
	/// </remarks>
	public class Certificate : Asn1ElementBuilder, IAsn1Object
	{
		private const string CommonNameOid = "2.5.4.3";
		private const string SubjectAltNameOid = "2.5.29.17";
		private const string CrlDistributionPointsOid = "2.5.29.31";

		private const string EcPublicKeyOid = "1.2.840.10045.2.1";
		private const string Ed25519Oid = "1.3.101.112";
		private const string X25519Oid = "1.3.101.110";

		/// <summary>
		/// The elements received through the builder, until the certificate is first read.
		/// </summary>
		private List<Element> pending;

		private byte[] rawData;

		private byte[] tbsData;
		private byte[] serialNumber;
		private byte[] issuer;
		private byte[] subject;
		private DateTime notBefore;
		private DateTime notAfter;
		private byte[] publicKeyInfo;
		private string publicKeyAlgorithmOid;
		private string curveOid;
		private byte[] publicKey;
		private byte[] extensions;
		private byte[] signatureAlgorithm;
		private byte[] signature;

		private AsymmetricKeyAlgorithm privateKey;

		/// <summary>
		/// Initializes an empty certificate that is filled while decoding.
		/// </summary>
		internal Certificate()
		{
			this.pending = new List<Element>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Certificate"/> class from its DER encoding.
		/// </summary>
		/// <param name="data">DER-encoded X.509 certificate.</param>
		public Certificate(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			Load((byte[])data.Clone());
		}

		/// <summary>
		/// Loads a certificate and its private key from a PFX (PKCS #12) file.
		/// </summary>
		/// <param name="path">Path of the PFX file.</param>
		/// <param name="password">Password of the file.</param>
		/// <returns>The certificate that has a private key in the file, or the first one when none has a key.</returns>
		public static Certificate LoadPfx(string path, string password)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			using (X509Certificate2 system = X509CertificateLoader.LoadPkcs12FromFile(path, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.EphemeralKeySet))
			{
				Certificate certificate = new Certificate(system.RawData);
				if (system.HasPrivateKey)
					certificate.Associate(ExportPrivateKey(system));
				return certificate;
			}
		}

		/// <summary>
		/// Exports the private key of a system certificate as PKCS #8 into the project's own key
		/// classes.
		/// </summary>
		private static PrivateKeyInfo ExportPrivateKey(X509Certificate2 system)
		{
			AsymmetricAlgorithm key = (AsymmetricAlgorithm)system.GetRSAPrivateKey()
				?? (AsymmetricAlgorithm)system.GetECDsaPrivateKey()
				?? (AsymmetricAlgorithm)system.GetDSAPrivateKey()
				?? (AsymmetricAlgorithm)system.GetECDiffieHellmanPrivateKey();
			if (key == null)
				throw new CryptographicException("Unsupported private key algorithm.");

			using (key)
			{
				PrivateKeyInfo info = new PrivateKeyInfo();
				info.oysgv(key.ExportPkcs8PrivateKey(), null);
				return info;
			}
		}

		/// <summary>
		/// Associates a private key with the certificate.
		/// </summary>
		/// <param name="privateKey">The private key that matches the certificate's public key.</param>
		internal void Associate(PrivateKeyInfo privateKey)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");

			AsymmetricKeyAlgorithm key = new AsymmetricKeyAlgorithm();
			key.ImportKey(privateKey);
			if (this.privateKey != null)
				this.privateKey.Dispose();
			this.privateKey = key;
		}

		/// <summary>
		/// Gets the key algorithm of the certificate's public key.
		/// </summary>
		public KeyAlgorithm KeyAlgorithm
		{
			get
			{
				EnsureLoaded();
				switch (this.publicKeyAlgorithmOid)
				{
					case PublicKeyInfo.RsaOid:
						return KeyAlgorithm.RSA;
					case PublicKeyInfo.DsaOid:
						return KeyAlgorithm.DSA;
					case EcPublicKeyOid:
						return KeyAlgorithm.ECDsa;
					case Ed25519Oid:
						return KeyAlgorithm.ED25519;
					default:
						return KeyAlgorithm.Unsupported;
				}
			}
		}

		/// <summary>
		/// Returns the algorithm of the certificate's public key as a key algorithm, for choosing
		/// the signature algorithm of its private key.
		/// </summary>
		internal AsymmetricKeyAlgorithmId huwjm()
		{
			switch (this.KeyAlgorithm)
			{
				case KeyAlgorithm.RSA:
					return AsymmetricKeyAlgorithmId.RSA;
				case KeyAlgorithm.DSA:
					return AsymmetricKeyAlgorithmId.DSA;
				case KeyAlgorithm.ECDsa:
					return AsymmetricKeyAlgorithmId.ECDsa;
				case KeyAlgorithm.ED25519:
					return AsymmetricKeyAlgorithmId.EdDsa;
				default:
					throw new CryptographicException("Signing is not supported by this algorithm.");
			}
		}

		/// <summary>
		/// Gets the date from which the certificate is valid.
		/// </summary>
		public DateTime EffectiveDate
		{
			get
			{
				EnsureLoaded();
				return this.notBefore;
			}
		}

		/// <summary>
		/// Gets the date after which the certificate is no longer valid.
		/// </summary>
		public DateTime ExpirationDate
		{
			get
			{
				EnsureLoaded();
				return this.notAfter;
			}
		}

		/// <summary>
		/// Returns the date from which the certificate is valid.
		/// </summary>
		public DateTime GetEffectiveDate()
		{
			return this.EffectiveDate;
		}

		/// <summary>
		/// Returns the date after which the certificate is no longer valid.
		/// </summary>
		public DateTime GetExpirationDate()
		{
			return this.ExpirationDate;
		}

		/// <summary>
		/// Gets the SHA-1 hash of the certificate's encoding as upper-case hexadecimal digits.
		/// </summary>
		public string Thumbprint
		{
			get
			{
				EnsureLoaded();
				return Convert.ToHexString(SHA1.HashData(this.rawData));
			}
		}

		/// <summary>
		/// Gets the certificate's extensions; empty when it has none.
		/// </summary>
		public CertificateExtensionCollection Extensions
		{
			get
			{
				EnsureLoaded();
				if (this.extensions == null)
					return new CertificateExtensionCollection();
				return new CertificateExtensionCollection(this.extensions);
			}
		}

		/// <summary>
		/// Returns the CRL distribution points of the certificate, or null when the certificate has
		/// no CRL distribution points extension.
		/// </summary>
		public CrlDistributionPointCollection GetCrlDistributionPoints()
		{
			CertificateExtension extension = this.Extensions[CrlDistributionPointsOid];
			if (extension == null)
				return null;

			CrlDistributionPointCollection points = new CrlDistributionPointCollection();
			galnovex.kpdfr.euagg(points, extension.Value);
			return points;
		}

		/// <summary>
		/// Returns the OIDs of the extended key usage extension, or null when the certificate has
		/// no such extension.
		/// </summary>
		public string[] GetEnhancedUsage()
		{
			CertificateExtension extension = this.Extensions["2.5.29.37"];
			if (extension == null || extension.Value == null)
				return null;

			// ExtKeyUsageSyntax ::= SEQUENCE SIZE (1..MAX) OF KeyPurposeId (RFC 5280, 4.2.1.12).
			AsnReader reader = new AsnReader(extension.Value, AsnEncodingRules.BER);
			AsnReader purposes = reader.ReadSequence();
			reader.ThrowIfNotEmpty();

			List<string> oids = new List<string>();
			while (purposes.HasData)
				oids.Add(purposes.ReadObjectIdentifier());
			return oids.ToArray();
		}

		/// <summary>
		/// Returns the OCSP responder locations of the authority information access extension, or
		/// null when the certificate has no such extension.
		/// </summary>
		internal List<string> pjoeb()
		{
			CertificateExtension extension = this.Extensions["1.3.6.1.5.5.7.1.1"];
			if (extension == null || extension.Value == null)
				return null;

			// AuthorityInfoAccessSyntax ::= SEQUENCE SIZE (1..MAX) OF AccessDescription, each a
			// SEQUENCE of the access method and a GeneralName (RFC 5280, 4.2.2.1); an OCSP
			// location is a uniformResourceIdentifier [6].
			AsnReader reader = new AsnReader(extension.Value, AsnEncodingRules.BER);
			AsnReader descriptions = reader.ReadSequence();
			reader.ThrowIfNotEmpty();

			System.Formats.Asn1.Asn1Tag uri = new System.Formats.Asn1.Asn1Tag(TagClass.ContextSpecific, 6);
			List<string> locations = new List<string>();
			while (descriptions.HasData)
			{
				AsnReader description = descriptions.ReadSequence();
				string method = description.ReadObjectIdentifier();
				if (method == "1.3.6.1.5.5.7.48.1" && description.PeekTag() == uri)
					locations.Add(description.ReadCharacterString(UniversalTagNumber.IA5String, uri));
			}
			return locations;
		}

		/// <summary>
		/// Returns the key identifier of the subject key identifier extension, or null when the
		/// certificate has no such extension.
		/// </summary>
		public byte[] GetSubjectKeyIdentifier()
		{
			CertificateExtension extension = this.Extensions["2.5.29.14"];
			if (extension == null || extension.Value == null)
				return null;

			// The extension value is the DER encoding of SubjectKeyIdentifier ::= OCTET STRING.
			AsnReader reader = new AsnReader(extension.Value, AsnEncodingRules.BER);
			byte[] keyIdentifier = reader.ReadOctetString();
			reader.ThrowIfNotEmpty();
			return keyIdentifier;
		}

		/// <summary>
		/// Returns the DER encoding of the certificate.
		/// </summary>
		/// <returns>A copy of the encoded certificate.</returns>
		public byte[] GetRawCertData()
		{
			EnsureLoaded();
			return (byte[])this.rawData.Clone();
		}

		/// <summary>
		/// Returns the subject's distinguished name.
		/// </summary>
		public DistinguishedName GetSubject()
		{
			EnsureLoaded();
			return new DistinguishedName(this.subject);
		}

		/// <summary>
		/// Returns the issuer's distinguished name.
		/// </summary>
		public DistinguishedName GetIssuer()
		{
			EnsureLoaded();
			return new DistinguishedName(this.issuer);
		}

		/// <summary>
		/// Returns the subject's distinguished name as text.
		/// </summary>
		public string GetSubjectName()
		{
			return GetSubject().ToString();
		}

		/// <summary>
		/// Returns the serial number as the big-endian bytes of its INTEGER encoding.
		/// </summary>
		public byte[] GetSerialNumber()
		{
			EnsureLoaded();
			return (byte[])this.serialNumber.Clone();
		}

		/// <summary>
		/// Returns the certificate's public key: the contents of the subjectPublicKey BIT STRING.
		/// </summary>
		public byte[] GetPublicKey()
		{
			EnsureLoaded();
			return (byte[])this.publicKey.Clone();
		}

		/// <summary>
		/// Returns the OID of the curve of an elliptic curve public key (the named curve of an EC
		/// key, or the algorithm OID of an Ed25519 or X25519 key), or null for other keys.
		/// </summary>
		internal string GetCurveOid()
		{
			EnsureLoaded();
			return this.curveOid;
		}

		/// <summary>
		/// Returns the most specific common name (CN) of the subject, or null when it has none.
		/// </summary>
		public string GetCommonName()
		{
			EnsureLoaded();
			List<string> names = ReadCommonNames(this.subject);
			return names.Count == 0 ? null : names[names.Count - 1];
		}

		/// <summary>
		/// Returns the DNS names of the subject alternative name extension followed by all common
		/// names of the subject.
		/// </summary>
		public string[] GetCommonNames()
		{
			EnsureLoaded();
			List<string> result = new List<string>();
			CertificateExtension altName = this.extensions == null ? null : Extensions[SubjectAltNameOid];
			if (altName != null)
				result.AddRange(ReadDnsNames(altName.Value));
			result.AddRange(ReadCommonNames(this.subject));
			return result.ToArray();
		}

		/// <summary>
		/// Returns whether a private key is associated with the certificate.
		/// </summary>
		public bool HasPrivateKey()
		{
			return this.privateKey != null && !this.privateKey.PublicOnly;
		}

		/// <summary>
		/// Signs a message with the associated private key.
		/// </summary>
		/// <param name="message">The message to sign.</param>
		/// <param name="parameters">Signature parameters.</param>
		/// <returns>The signature.</returns>
		public byte[] SignMessage(byte[] message, SignatureParameters parameters)
		{
			if (!HasPrivateKey())
				throw new CryptographicException("The certificate has no associated private key.");

			return this.privateKey.SignMessage(message, parameters);
		}

		/// <summary>
		/// Decrypts data encrypted with the certificate's RSA public key (PKCS #1 v1.5 padding),
		/// such as a TLS pre-master secret.
		/// </summary>
		internal byte[] DecryptPkcs1(byte[] data)
		{
			if (!HasPrivateKey())
				throw new CryptographicException("The certificate has no associated private key.");

			return this.privateKey.DecryptPkcs1(data);
		}

		/// <summary>
		/// Signs a message with the associated RSA private key over its MD5SHA1 hash, as TLS 1.0 and
		/// 1.1 sign.
		/// </summary>
		internal byte[] SignMD5SHA1(byte[] message)
		{
			if (!HasPrivateKey())
				throw new CryptographicException("The certificate has no associated private key.");

			using (MD5SHA1 hash = new MD5SHA1())
				return this.privateKey.SignMD5SHA1Hash(hash.ComputeHash(message));
		}

		/// <summary>
		/// Verifies an RSA signature over the MD5SHA1 hash of a message, as TLS 1.0 and 1.1 sign.
		/// </summary>
		internal bool VerifyMD5SHA1(byte[] message, byte[] signature)
		{
			EnsureLoaded();
			PublicKeyInfo info = new PublicKeyInfo();
			Asn1Decoder.Decode(info, this.publicKeyInfo);
			using (AsymmetricKeyAlgorithm key = new AsymmetricKeyAlgorithm())
			using (MD5SHA1 hash = new MD5SHA1())
			{
				key.ImportKey(info);
				return key.VerifyMD5SHA1Hash(hash.ComputeHash(message), signature);
			}
		}

		/// <summary>
		/// Verifies the signature of a message with the certificate's public key.
		/// </summary>
		/// <param name="message">The signed message.</param>
		/// <param name="signature">The signature.</param>
		/// <param name="parameters">Signature parameters.</param>
		/// <returns>True when the signature is valid.</returns>
		public bool VerifyMessage(byte[] message, byte[] signature, SignatureParameters parameters)
		{
			EnsureLoaded();
			PublicKeyInfo info = new PublicKeyInfo();
			Asn1Decoder.Decode(info, this.publicKeyInfo);
			using (AsymmetricKeyAlgorithm key = new AsymmetricKeyAlgorithm())
			{
				key.ImportKey(info);
				return key.VerifyMessage(message, signature, parameters);
			}
		}

		/// <summary>
		/// Returns whether this certificate's signature verifies with the public key of the given
		/// issuer certificate. Signature algorithms that are not supported give false.
		/// </summary>
		/// <param name="issuer">The supposed issuer (the certificate itself for a self-signed one).</param>
		internal bool zfpnz(Certificate issuer)
		{
			if (issuer == null)
				throw new ArgumentNullException("issuer");

			EnsureLoaded();
			issuer.EnsureLoaded();

			AsnReader algorithm = new AsnReader(this.signatureAlgorithm, AsnEncodingRules.BER).ReadSequence();
			string oid = algorithm.ReadObjectIdentifier();
			PublicKey key = PublicKey.CreateFromSubjectPublicKeyInfo(issuer.publicKeyInfo, out _);

			try
			{
				switch (oid)
				{
					case "1.2.840.113549.1.1.5": return VerifyRsa(key, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
					case "1.2.840.113549.1.1.11": return VerifyRsa(key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
					case "1.2.840.113549.1.1.12": return VerifyRsa(key, HashAlgorithmName.SHA384, RSASignaturePadding.Pkcs1);
					case "1.2.840.113549.1.1.13": return VerifyRsa(key, HashAlgorithmName.SHA512, RSASignaturePadding.Pkcs1);
					case "1.2.840.113549.1.1.10": return VerifyRsa(key, GetPssHash(algorithm), RSASignaturePadding.Pss);
					case "1.2.840.10045.4.1": return VerifyEcdsa(key, HashAlgorithmName.SHA1);
					case "1.2.840.10045.4.3.2": return VerifyEcdsa(key, HashAlgorithmName.SHA256);
					case "1.2.840.10045.4.3.3": return VerifyEcdsa(key, HashAlgorithmName.SHA384);
					case "1.2.840.10045.4.3.4": return VerifyEcdsa(key, HashAlgorithmName.SHA512);
					case "1.2.840.10040.4.3": return VerifyDsa(key, HashAlgorithmName.SHA1);
					case "2.16.840.1.101.3.4.3.2": return VerifyDsa(key, HashAlgorithmName.SHA256);
					case Ed25519Oid: return issuer.VerifyMessage(this.tbsData, this.signature, new SignatureParameters { HashAlgorithm = HashingAlgorithmId.SHA512 });
					default: return false;
				}
			}
			catch (CryptographicException)
			{
				// A key of the wrong type or a malformed signature does not verify.
				return false;
			}
		}

		/// <summary>
		/// Whether this certificate names itself as issuer and its signature verifies with its
		/// own key: a root, whose own signature a peer does not need to check.
		/// </summary>
		internal bool gtwrw
		{
			get { return GetSubject().Equals(GetIssuer()) && zfpnz(this); }
		}

		/// <summary>
		/// The tls-server-end-point channel binding of this certificate (RFC 5929): the hash of its
		/// DER form under the hash of its signature algorithm, SHA-256 in place of MD5 and SHA-1
		/// and for signatures without a separate hash.
		/// </summary>
		internal Rebex.Security.Authentication.ChannelBinding oujsp(galnovex.ChannelBindingSpecification specification)
		{
			EnsureLoaded();
			AsnReader algorithm = new AsnReader(this.signatureAlgorithm, AsnEncodingRules.BER).ReadSequence();
			string oid = algorithm.ReadObjectIdentifier();
			HashAlgorithmName hash;
			switch (oid)
			{
				case "1.2.840.113549.1.1.12":
				case "1.2.840.10045.4.3.3":
					hash = HashAlgorithmName.SHA384;
					break;
				case "1.2.840.113549.1.1.13":
				case "1.2.840.10045.4.3.4":
					hash = HashAlgorithmName.SHA512;
					break;
				case "1.2.840.113549.1.1.10":
					hash = GetPssHash(algorithm);
					if (hash == HashAlgorithmName.SHA1)
						hash = HashAlgorithmName.SHA256;
					break;
				default:
					hash = HashAlgorithmName.SHA256;
					break;
			}
			byte[] data = GetRawCertData();
			byte[] digest = hash == HashAlgorithmName.SHA384 ? SHA384.HashData(data) : hash == HashAlgorithmName.SHA512 ? SHA512.HashData(data) : SHA256.HashData(data);
			return Rebex.Security.Authentication.ChannelBinding.FromTlsData(specification, digest);
		}

		private bool VerifyRsa(PublicKey key, HashAlgorithmName hash, RSASignaturePadding padding)
		{
			using (RSA rsa = key.GetRSAPublicKey())
				return rsa != null && rsa.VerifyData(this.tbsData, this.signature, hash, padding);
		}

		private bool VerifyEcdsa(PublicKey key, HashAlgorithmName hash)
		{
			using (ECDsa ecdsa = key.GetECDsaPublicKey())
				return ecdsa != null && ecdsa.VerifyData(this.tbsData, this.signature, hash, DSASignatureFormat.Rfc3279DerSequence);
		}

		private bool VerifyDsa(PublicKey key, HashAlgorithmName hash)
		{
			using (DSA dsa = key.GetDSAPublicKey())
				return dsa != null && dsa.VerifyData(this.tbsData, this.signature, hash, DSASignatureFormat.Rfc3279DerSequence);
		}

		private static HashAlgorithmName GetPssHash(AsnReader algorithm)
		{
			// RSASSA-PSS-params: hashAlgorithm [0] is optional and defaults to SHA-1 (RFC 4055).
			if (!algorithm.HasData)
				return HashAlgorithmName.SHA1;

			AsnReader parameters = algorithm.ReadSequence();
			System.Formats.Asn1.Asn1Tag hashTag = new System.Formats.Asn1.Asn1Tag(TagClass.ContextSpecific, 0, true);
			if (!parameters.HasData || !parameters.PeekTag().HasSameClassAndValue(hashTag))
				return HashAlgorithmName.SHA1;

			string hashOid = parameters.ReadSequence(hashTag).ReadSequence().ReadObjectIdentifier();
			switch (hashOid)
			{
				case "1.3.14.3.2.26": return HashAlgorithmName.SHA1;
				case "2.16.840.1.101.3.4.2.1": return HashAlgorithmName.SHA256;
				case "2.16.840.1.101.3.4.2.2": return HashAlgorithmName.SHA384;
				case "2.16.840.1.101.3.4.2.3": return HashAlgorithmName.SHA512;
				default: throw new CryptographicException("Unsupported PSS hash algorithm.");
			}
		}

		/// <inheritdoc />
		Asn1ElementBuilder Asn1ElementBuilder.AddNewElement(Asn1Flags flags, bool constructed, int tag)
		{
			if (this.pending == null)
				throw new InvalidOperationException("The certificate is already decoded.");

			Element element = new Element(tag, constructed);
			this.pending.Add(element);
			return element;
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			return null;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			// The outer Certificate SEQUENCE is constructed, so it has no content octets of its own.
			throw new CryptographicException("Invalid certificate.");
		}

		void IAsn1Object.Finish()
		{
		}

		/// <summary>
		/// Writes the certificate's encoding as it is.
		/// </summary>
		void IAsn1Object.Encode(Asn1Writer writer)
		{
			EnsureLoaded();
			writer.WriteRaw(this.rawData, 0, this.rawData.Length);
		}

		/// <summary>
		/// Re-encodes the elements received through the builder into the certificate's encoding
		/// and decodes its fields.
		/// </summary>
		private void EnsureLoaded()
		{
			if (this.rawData != null)
				return;
			if (this.pending == null)
				throw new CryptographicException("Invalid certificate.");

			MemoryStream content = new MemoryStream();
			foreach (Element element in this.pending)
				element.WriteTo(content);

			Asn1Writer writer = new Asn1Writer();
			writer.WriteElement(new byte[] { 0x30 }, content.ToArray());
			Load(writer.ToArray());
			this.pending = null;
		}

		/// <summary>
		/// Decodes the certificate and the fields of its TBSCertificate (RFC 5280, section 4.1).
		/// </summary>
		private void Load(byte[] data)
		{
			try
			{
				AsnReader reader = new AsnReader(data, AsnEncodingRules.BER);
				AsnReader certificate = reader.ReadSequence();
				reader.ThrowIfNotEmpty();

				this.tbsData = certificate.ReadEncodedValue().ToArray();
				this.signatureAlgorithm = certificate.ReadEncodedValue().ToArray();
				this.signature = certificate.ReadBitString(out _);
				certificate.ThrowIfNotEmpty();

				AsnReader tbs = new AsnReader(this.tbsData, AsnEncodingRules.BER).ReadSequence();
				System.Formats.Asn1.Asn1Tag versionTag = new System.Formats.Asn1.Asn1Tag(TagClass.ContextSpecific, 0, true);
				if (tbs.HasData && tbs.PeekTag().HasSameClassAndValue(versionTag))
				{
					AsnReader version = tbs.ReadSequence(versionTag);
					version.ReadInteger();
					version.ThrowIfNotEmpty();
				}

				this.serialNumber = tbs.ReadIntegerBytes().ToArray();
				tbs.ReadEncodedValue();
				this.issuer = tbs.ReadEncodedValue().ToArray();

				AsnReader validity = tbs.ReadSequence();
				this.notBefore = ReadTime(validity);
				this.notAfter = ReadTime(validity);
				validity.ThrowIfNotEmpty();

				this.subject = tbs.ReadEncodedValue().ToArray();

				this.publicKeyInfo = tbs.ReadEncodedValue().ToArray();
				AsnReader keyInfo = new AsnReader(this.publicKeyInfo, AsnEncodingRules.BER).ReadSequence();
				AsnReader keyAlgorithm = keyInfo.ReadSequence();
				this.publicKeyAlgorithmOid = keyAlgorithm.ReadObjectIdentifier();
				this.curveOid = null;
				if (this.publicKeyAlgorithmOid == EcPublicKeyOid)
				{
					// Only a named curve is recognized; explicit curve parameters leave no OID.
					if (keyAlgorithm.HasData && keyAlgorithm.PeekTag().HasSameClassAndValue(System.Formats.Asn1.Asn1Tag.ObjectIdentifier))
						this.curveOid = keyAlgorithm.ReadObjectIdentifier();
				}
				else if (this.publicKeyAlgorithmOid == Ed25519Oid || this.publicKeyAlgorithmOid == X25519Oid)
				{
					// These algorithm identifiers name the curve themselves.
					this.curveOid = this.publicKeyAlgorithmOid;
				}
				this.publicKey = keyInfo.ReadBitString(out _);
				keyInfo.ThrowIfNotEmpty();

				// The unique identifiers [1] and [2] are skipped; the extensions are in [3].
				System.Formats.Asn1.Asn1Tag extensionsTag = new System.Formats.Asn1.Asn1Tag(TagClass.ContextSpecific, 3, true);
				this.extensions = null;
				while (tbs.HasData)
				{
					System.Formats.Asn1.Asn1Tag tag = tbs.PeekTag();
					if (tag.HasSameClassAndValue(extensionsTag))
					{
						AsnReader wrapper = tbs.ReadSequence(extensionsTag);
						this.extensions = wrapper.ReadEncodedValue().ToArray();
						wrapper.ThrowIfNotEmpty();
					}
					else if (tag.TagClass == TagClass.ContextSpecific && (tag.TagValue == 1 || tag.TagValue == 2))
					{
						tbs.ReadEncodedValue();
					}
					else
					{
						throw new CryptographicException("Unexpected field in certificate.");
					}
				}
			}
			catch (AsnContentException ex)
			{
				throw new CryptographicException("Invalid certificate.", ex);
			}

			this.rawData = data;
		}

		/// <summary>
		/// Reads a Time: UTCTime or GeneralizedTime, returned as UTC.
		/// </summary>
		private static DateTime ReadTime(AsnReader reader)
		{
			if (reader.PeekTag().HasSameClassAndValue(new System.Formats.Asn1.Asn1Tag(UniversalTagNumber.GeneralizedTime)))
				return reader.ReadGeneralizedTime().UtcDateTime;

			// RFC 5280 reads two-digit years 50..99 as 19xx and 00..49 as 20xx.
			return reader.ReadUtcTime(2049).UtcDateTime;
		}

		/// <summary>
		/// Returns the string values of the common name attributes of a name, in encoding order.
		/// </summary>
		private static List<string> ReadCommonNames(byte[] name)
		{
			List<string> result = new List<string>();
			try
			{
				AsnReader sequence = new AsnReader(name, AsnEncodingRules.BER).ReadSequence();
				while (sequence.HasData)
				{
					AsnReader set = sequence.ReadSetOf(skipSortOrderValidation: true);
					while (set.HasData)
					{
						AsnReader pair = set.ReadSequence();
						string oid = pair.ReadObjectIdentifier();
						System.Formats.Asn1.Asn1Tag tag = pair.PeekTag();
						if (oid != CommonNameOid || tag.TagClass != TagClass.Universal || tag.IsConstructed)
						{
							pair.ReadEncodedValue();
							continue;
						}

						switch ((UniversalTagNumber)tag.TagValue)
						{
							case UniversalTagNumber.UTF8String:
							case UniversalTagNumber.PrintableString:
							case UniversalTagNumber.IA5String:
							case UniversalTagNumber.BMPString:
							case UniversalTagNumber.T61String:
								result.Add(pair.ReadCharacterString((UniversalTagNumber)tag.TagValue));
								break;
							case UniversalTagNumber.UniversalString:
								byte[] bytes = pair.ReadOctetString(new System.Formats.Asn1.Asn1Tag(UniversalTagNumber.UniversalString));
								result.Add(new UTF32Encoding(true, false, true).GetString(bytes));
								break;
							default:
								pair.ReadEncodedValue();
								break;
						}
					}
				}
			}
			catch (AsnContentException ex)
			{
				throw new CryptographicException("Invalid distinguished name.", ex);
			}

			return result;
		}

		/// <summary>
		/// Returns the dNSName entries ([2] IA5String) of a GeneralNames value.
		/// </summary>
		private static List<string> ReadDnsNames(byte[] generalNames)
		{
			List<string> result = new List<string>();
			System.Formats.Asn1.Asn1Tag dnsNameTag = new System.Formats.Asn1.Asn1Tag(TagClass.ContextSpecific, 2);
			try
			{
				AsnReader sequence = new AsnReader(generalNames, AsnEncodingRules.BER).ReadSequence();
				while (sequence.HasData)
				{
					if (sequence.PeekTag().HasSameClassAndValue(dnsNameTag) && !sequence.PeekTag().IsConstructed)
						result.Add(sequence.ReadCharacterString(UniversalTagNumber.IA5String, dnsNameTag));
					else
						sequence.ReadEncodedValue();
				}
			}
			catch (AsnContentException ex)
			{
				throw new CryptographicException("Invalid subject alternative name.", ex);
			}

			return result;
		}

		/// <summary>
		/// One element received through the builder: its tag, and either its content octets or its
		/// child elements.
		/// </summary>
		private sealed class Element : Asn1ElementBuilder, IAsn1Object
		{
			private readonly int number;
			private readonly bool constructed;
			private readonly List<Element> children = new List<Element>();
			private readonly MemoryStream content = new MemoryStream();

			/// <summary>
			/// The number is the universal tag number, or the class offset of
			/// <see cref="Asn1Decoder"/> plus the tag number for other classes.
			/// </summary>
			public Element(int number, bool constructed)
			{
				this.number = number;
				this.constructed = constructed;
			}

			Asn1ElementBuilder Asn1ElementBuilder.AddNewElement(Asn1Flags flags, bool constructed, int tag)
			{
				Element child = new Element(tag, constructed);
				this.children.Add(child);
				return child;
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				return null;
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
				this.content.Write(buffer, offset, count);
			}

			void IAsn1Object.Finish()
			{
			}

			void IAsn1Object.Encode(Asn1Writer writer)
			{
				byte[] identifier;
				if (this.number >= Asn1Decoder.PrivateIndex)
					identifier = Asn1Writer.GetIdentifier(Asn1Tag.Private, this.constructed, this.number - Asn1Decoder.PrivateIndex);
				else if (this.number >= Asn1Decoder.ApplicationIndex)
					identifier = Asn1Writer.GetIdentifier(Asn1Tag.Application, this.constructed, this.number - Asn1Decoder.ApplicationIndex);
				else if (this.number >= Asn1Decoder.ContextSpecificIndex)
					identifier = Asn1Writer.GetIdentifier(Asn1Tag.ContextSpecific, this.constructed, this.number - Asn1Decoder.ContextSpecificIndex);
				else
					identifier = Asn1Writer.GetIdentifier((Asn1Tag)this.number, this.constructed, this.number);

				byte[] data;
				if (this.constructed)
				{
					MemoryStream inner = new MemoryStream();
					foreach (Element child in this.children)
						child.WriteTo(inner);
					data = inner.ToArray();
				}
				else
				{
					data = this.content.ToArray();
				}

				writer.WriteElement(identifier, data);
			}

			/// <summary>
			/// Appends the element's DER encoding to the stream.
			/// </summary>
			public void WriteTo(Stream output)
			{
				Asn1Writer writer = new Asn1Writer();
				((IAsn1Object)this).Encode(writer);
				byte[] encoded = writer.ToArray();
				output.Write(encoded, 0, encoded.Length);
			}
		}
	}
}
