/*
 * Models two DER structures as owhmv nodes: an issuing distribution point whose elements are all
 * optional, and a certificate signing request with its request info. While decoding, each node
 * receives its children by index in tbfyx, checks them in bcyuv, and writes them back in order in
 * bbgut. A request is either built from a subject and public key and then signed once, or parsed
 * from PEM or DER. Signing encodes the request info, with any extensions added as an Extension
 * Request attribute, and keeps those exact bytes in requestInfoData. Encode, Save and Validate
 * then work from those bytes, never from a re-encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	/// <summary>
	/// All six elements are optional. A null field reads as false or default(dyazz) through the
	/// properties and is left out by bbgut, so encoding after decoding writes back only the
	/// elements that were present.
	/// </summary>
	internal class IssuingDistributionPointNode : owhmv
	{
		private smdrs distributionPoint;
		private akygd onlyUserCertificates;
		private akygd onlyCaCertificates;
		private ojkzr onlySomeReasons;
		private akygd indirectCrl;
		private akygd onlyAttributeCertificates;

		public smdrs DistributionPoint
		{
			get { return distributionPoint; }
		}

		public bool OnlyContainsUserCertificates
		{
			get
			{
				if (onlyUserCertificates == null)
					return false;
				return onlyUserCertificates.udoaw();
			}
		}

		public bool OnlyContainsCaCertificates
		{
			get
			{
				if (onlyCaCertificates == null)
					return false;
				return onlyCaCertificates.udoaw();
			}
		}

		public bool IndirectCrl
		{
			get
			{
				if (indirectCrl == null)
					return false;
				return indirectCrl.udoaw();
			}
		}

		public bool OnlyContainsAttributeCertificates
		{
			get
			{
				if (onlyAttributeCertificates == null)
					return false;
				return onlyAttributeCertificates.udoaw();
			}
		}

		public dyazz OnlySomeReasons
		{
			get
			{
				// A missing reason element yields default(dyazz); otherwise the value from sxqwx
				// is cast to dyazz.
				if (onlySomeReasons == null)
					return default(dyazz);
				return (dyazz)onlySomeReasons.sxqwx();
			}
		}

		void owhmv.mukxj(impwc tag, bool constructed, int index)
		{
			// Hands the expected tag impwc.nrdnv, the actual tag and the constructed flag to
			// kpdfr.jrjjg; most nodes in these files make the same call.
			kpdfr.jrjjg(impwc.nrdnv, tag, constructed);
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			// Each index is 65536 plus the number given to the wrapper, and bbgut writes the same
			// number. For example, 65539 creates onlySomeReasons and wraps it with 3.
			// distributionPoint goes through the explicit vcwtl, onlySomeReasons and the four akygd
			// flags through the implicit qywwm, and any other index returns null.
			switch(index)
			{
			case 65536: distributionPoint = new smdrs(); return new vcwtl(distributionPoint, 0);
			case 65537: onlyUserCertificates = new akygd(); return new qywwm(onlyUserCertificates, 1);
			case 65538: onlyCaCertificates = new akygd(); return new qywwm(onlyCaCertificates, 2);
			case 65539: onlySomeReasons = new ojkzr(); return new qywwm(onlySomeReasons, 3);
			case 65540: indirectCrl = new akygd(); return new qywwm(indirectCrl, 4);
			case 65541: onlyAttributeCertificates = new akygd(); return new qywwm(onlyAttributeCertificates, 5);
			default: return null;
			}
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		/// <summary>
		/// Writes the present elements in the order of their numbers, 0 to 5: distributionPoint
		/// under the explicit tag of wbdmy, the others under the implicit tag of zjzxi.
		/// </summary>
		void owhmv.bbgut(gqxtn writer)
		{
			if (distributionPoint != null)
				writer.wbdmy(0, distributionPoint);
			if (onlyUserCertificates != null)
				writer.zjzxi(1, onlyUserCertificates);
			if (onlyCaCertificates != null)
				writer.zjzxi(2, onlyCaCertificates);
			if (onlySomeReasons != null)
				writer.zjzxi(3, onlySomeReasons);
			if (indirectCrl != null)
				writer.zjzxi(4, indirectCrl);
			if (onlyAttributeCertificates != null)
				writer.zjzxi(5, onlyAttributeCertificates);
		}
	}
}

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// The first three fields are what bbgut writes. The last three are the working view behind the
	/// public properties, filled by the subject and key constructor or rebuilt in bcyuv after
	/// decoding.
	/// </summary>
	internal class CertificationRequest : galnovex.owhmv
	{
		/// <summary>
		/// Holds the exact request info bytes that were signed, either produced by SignRequestInfo
		/// or taken from the input; signature checks and encoding both read them.
		/// </summary>
		private galnovex.hpylg requestInfoData;
		private AlgorithmIdentifier signatureAlgorithm;
		/// <summary>
		/// Null means unsigned, and EnsureSigned, Validate and the Sign overloads all test it. A
		/// decoded request has it set, so it cannot be signed again.
		/// </summary>
		private galnovex.ojkzr signature;

		private galnovex.CertificationRequestInfo requestInfo; // certification request info
		/// <summary>
		/// Kept apart from requestInfo: the constructor stores the caller's object here, while
		/// decoding stores the result of bjwvt.
		/// </summary>
		private DistinguishedName subjectName;
		private CertificateExtensionCollection extensions;

		public CertificationRequest(DistinguishedName subject, PublicKeyInfo publicKey)
		{
			if (subject == null)
				throw new ArgumentNullException("subject");
			if (publicKey == null)
				throw new ArgumentNullException("publicKey");

			requestInfo = new galnovex.CertificationRequestInfo();
			requestInfo.Subject = subject;
			requestInfo.SubjectPublicKeyInfo = publicKey;

			subjectName = subject;
			extensions = new CertificateExtensionCollection();
		}

		public CertificationRequest(byte[] request)
		{
			if (request == null)
				throw new ArgumentNullException("request");
			if (request.Length == 0)
				throw new ArgumentException("No data.", "request");

			// try DER data first
			if (request[0] != 0x30)
			{
				// A first byte other than 0x30, the DER SEQUENCE tag, is treated as PEM. For
				// example, text beginning with '-' (0x2D) is decoded by DecodePem and then parsed
				// like DER input.
				request = DecodePem(request);
			}

			galnovex.kpdfr.euagg(this, request);
		}

		/// <summary>
		/// Parses the certificate request which resides in the 'request'
		/// parameter in PKCS#10 format and returns its DER encoded form.
		/// </summary>
		/// <param name="request">PKCS#10 format certificate request data.</param>
		/// <returns>PKCS#10 format certificate request in DER encoded form.</returns>
		/// <exception cref="T:System.Security.Cryptography.CryptographicException">Invalid certification request format.</exception>
		/// <exception cref="T:System.Security.Cryptography.CryptographicException">Invalid Base-64 encoding of a certification request.</exception>
		private static byte[] DecodePem(byte[] request)
		{
			// Any byte of 0x7F or above rejects the input before it is read as ASCII, so other
			// encodings fail with the format message.
			for (int i = 0; i < request.Length; i++)
			{
				if (request[i] >= 0x7F)
					throw new CryptographicException("Invalid certification request format.");
			}
			
			// remove trailing NULs
			var text = EncodingTools.ASCII.GetString(request, 0, request.Length);
			// Trailing NUL padding goes first and surrounding whitespace second, so the marker
			// tests below find the markers at the very edges of the text.
			text = text.TrimEnd('\0').Trim();
			// Folds the NEW CERTIFICATE REQUEST markers into the plain form so one header and
			// footer pair accepts both spellings.
			text = text.Replace("NEW CERTIFICATE REQUEST", "CERTIFICATE REQUEST");

			const string header = "-----BEGIN CERTIFICATE REQUEST-----";
			const string footer = "-----END CERTIFICATE REQUEST-----";

			if (!text.StartsWith(header, StringComparison.Ordinal))
				throw new CryptographicException("Invalid certification request format.");
			if (!text.EndsWith(footer, StringComparison.Ordinal))
				throw new CryptographicException("Invalid certification request format.");

			// Keeps only the text between the markers. For example, with a 35-character header, a
			// 33-character footer and 100 characters in all, 32 characters remain. Line breaks
			// left among them are skipped by FromBase64String.
			text = text.Substring(header.Length, text.Length - header.Length - footer.Length);

			try
			{
				return Convert.FromBase64String(text);
			}
			catch (FormatException ex)
			{
				// Wraps the FormatException so callers see a CryptographicException for every
				// malformed input.
				throw new CryptographicException("Invalid Base-64 encoding of a certification request.", ex);
			}
		}

		/// <exception cref="T:System.InvalidOperationException"><see cref="T:Rebex.Security.Cryptography.Pkcs.CertificationRequest"/> is not signed yet.</exception>
		private void EnsureSigned()
		{
			if (signature == null)
				throw new InvalidOperationException("The request has not been signed yet.");
		}

		/// <summary>
		/// Saves the certification request to the specified file.
		/// </summary>
		/// <param name="filePath">Certification request file to save to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="filePath"/> is <b>null</b>.</exception>
		/// <exception cref="InvalidOperationException"><see cref="CertificationRequest"/> is not signed yet.</exception>
		public void Save(string filePath)
		{
			if (filePath == null)
				throw new ArgumentNullException("filePath");

			EnsureSigned();

			using (Stream stream = galnovex.mkxrc.ovwmr(filePath))
			{
				Save(stream);
			}
		}

		/// <summary>
		/// Saves the certification request to the specified stream.
		/// </summary>
		/// <param name="stream">The stream to save to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="stream"/> is <b>null</b>.</exception>
		/// <exception cref="InvalidOperationException"><see cref="CertificationRequest"/> is not signed yet.</exception>
		public void Save(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			var request = Encode();

			using (var writer = new StreamWriter(new galnovex.nnzrm(stream, true)))
			{
				writer.WriteLine("-----BEGIN CERTIFICATE REQUEST-----");
				galnovex.sdlvy.ihgrq(writer, request);
				writer.WriteLine("-----END CERTIFICATE REQUEST-----");
			}
		}

		/// <summary>
		/// Checks if the certification request was produced with the private key corresponding the produced public key.
		/// </summary>
		/// <returns><b>true</b> if the certification request was validated, <b>false</b> otherwise.</returns>
		/// <exception cref="InvalidOperationException"><see cref="CertificationRequest"/> is not signed yet.</exception>
		public bool Validate()
		{
			return Validate(null);
		}

		/// <summary>
		/// Returns false when the signature check fails or, when subject is given, when its
		/// ToString text differs from the request's. It throws only when the request is unsigned.
		/// </summary>
		public bool Validate(DistinguishedName subject)
		{
			if (signature == null)
				throw new InvalidOperationException("The request has not been signed yet.");
			
			using (var algorithm = new AsymmetricKeyAlgorithm())
			{
				// The key used for checking comes from the request's own SubjectPublicKeyInfo, not
				// from any outside certificate.
				algorithm.ImportKey(requestInfo.SubjectPublicKeyInfo);

				// Checks the stored bytes instead of re-encoding requestInfo, so a decoded request
				// is verified against exactly the bytes its signature covers.
				var data = requestInfoData.qkwyu;
				var parameters = CreateSignatureParameters(algorithm.Algorithm);

				if (!algorithm.VerifyMessage(data, signature.sqhje, parameters))
					return false;
			}

			// Subject
			if (subject != null && requestInfo.Subject.ToString() != subject.ToString())
				return false;

			return true;
		}

		/// <summary>
		/// Signs the certification request using a private key.
		/// </summary>
		/// <param name="privateKey">The <see cref="T:Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo"/> private key.</param>
		/// <param name="signatureHashAlgorithm">The hash algorithm used in the signature operation.</param>
		/// <exception cref="ArgumentNullException"><paramref name="privateKey"/> is <b>null</b>.</exception>
		/// <exception cref="InvalidOperationException"><see cref="CertificationRequest"/> is already signed.</exception>
		public void Sign(PrivateKeyInfo privateKey, SignatureHashAlgorithm signatureHashAlgorithm)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");
			// Only one signing is allowed, and a decoded request already has a signature, so it is
			// rejected too.
			if (signature != null)
				throw new InvalidOperationException("The request has already been signed.");

			using (var algorithm = new AsymmetricKeyAlgorithm())
			{
				algorithm.ImportKey(privateKey);

				// signatureAlgorithm must be set before SignRequestInfo runs, because
				// CreateSignatureParameters reads the hash from it.
				signatureAlgorithm = algorithm.zxqio(signatureHashAlgorithm);

				SignRequestInfo(algorithm);
			}
		}

		/// <summary>
		/// Signs the certification request using an asymmetric signing algorithm.
		/// </summary>
		/// <param name="algorithm">The asymmetric signing algorithm to be used.</param>
		/// <param name="signatureHashAlgorithm">The signature hash algorithm.</param>
		/// <exception cref="ArgumentNullException"><paramref name="algorithm"/> is <b>null</b>.</exception>
		/// <exception cref="InvalidOperationException"><see cref="CertificationRequest"/> is already signed.</exception>
		public void Sign(AsymmetricKeyAlgorithm algorithm, SignatureHashAlgorithm signatureHashAlgorithm)
		{
			if (algorithm == null)
				throw new ArgumentNullException("algorithm");
			if (signature != null)
				throw new InvalidOperationException("The request has already been signed.");

			// The caller keeps ownership of algorithm: it is used here but not disposed, unlike
			// the algorithms the other two overloads create.
			signatureAlgorithm = algorithm.zxqio(signatureHashAlgorithm);
			SignRequestInfo(algorithm);
		}

		/// <summary>
		/// Signs the certification request using an asymmetric signing algorithm.
		/// </summary>
		/// <param name="algorithm">The asymmetric signing algorithm to be used.</param>
		/// <param name="signatureHashAlgorithm">The signature hash algorithm.</param>
		/// <exception cref="ArgumentNullException"><paramref name="algorithm"/> is <b>null</b>.</exception>
		/// <exception cref="InvalidOperationException"><see cref="CertificationRequest"/> is already signed.</exception>
		public void Sign(System.Security.Cryptography.AsymmetricAlgorithm algorithm, SignatureHashAlgorithm signatureHashAlgorithm)
		{
			if (algorithm == null)
				throw new ArgumentNullException("algorithm");
			if (signature != null)
				throw new InvalidOperationException("The request has already been signed.");

			using (var publicKeyAlgorithm = AsymmetricKeyAlgorithm.CreateFrom(algorithm, false))
			{
				signatureAlgorithm = publicKeyAlgorithm.zxqio(signatureHashAlgorithm);
				SignRequestInfo(publicKeyAlgorithm);
			}
		}

		private void SignRequestInfo(AsymmetricKeyAlgorithm algorithm)
		{
			// extensions
			if (extensions.Count > 0)
			{
				// Extensions go into one Extension Request attribute holding their encoding. It is
				// added only when at least one extension exists, so an empty collection adds no
				// attribute.
				var encoded = galnovex.gqxtn.gelyr(extensions);
				var nodeExt = new CryptographicAttributeNode((ObjectIdentifier)"1.2.840.113549.1.9.14", new[] { encoded });
				requestInfo.Attributes.Add(nodeExt);
			}

			// attributes
			extensions.sqpre(); // lock
			// sqpre runs on both collections after the extension attribute is added and before the
			// info is encoded, so the signed bytes include that attribute.
			requestInfo.Attributes.sqpre(); // lock

			// sign CSR
			var csrData = galnovex.gqxtn.gelyr(requestInfo);
			requestInfoData = new galnovex.hpylg(csrData);

			var prams = CreateSignatureParameters(algorithm.Algorithm);
			var signatureData = algorithm.SignMessage(csrData, prams);
			// Assigned last, so if SignMessage throws, signature stays null and the request still
			// counts as unsigned, though requestInfoData and the attribute were already set.
			signature = new galnovex.ojkzr(signatureData, 0);
		}

		/// <summary>
		/// Shared by signing and checking so both take the hash from signatureAlgorithm through
		/// idgim(true). Only ECDsa keys change the format; other key types keep the
		/// SignatureParameters default.
		/// </summary>
		private SignatureParameters CreateSignatureParameters(AsymmetricKeyAlgorithmId algorithmId)
		{
			var param = new SignatureParameters();

			param.HashAlgorithm = signatureAlgorithm.idgim(true);

			if (algorithmId == AsymmetricKeyAlgorithmId.ECDsa)
				param.Format = SignatureFormat.Pkcs; // ASN.1-DER

			return param;
		}


		/// <summary>
		/// Gets a value that represents the PKCS#10 structure of the public key.
		/// </summary>
		/// <value>A <see cref="T:Rebex.Security.Cryptography.Pkcs.PublicKeyInfo"/> that represents the PKCS#10 structure of the public key.</value>
		public PublicKeyInfo PublicKey
		{
			get { return requestInfo.SubjectPublicKeyInfo; }
		}

		/// <summary>
		/// Gets a value that represents the certification request subject.
		/// </summary>
		/// <value>A <see cref="T:Rebex.Security.Certificates.DistinguishedName"/> value that represents the certification request subject.</value>
		public DistinguishedName Subject
		{
			get { return subjectName; }
		}

		/// <summary>
		/// Gets alternative server hostnames of the certification request.
		/// </summary>
		/// <value>A string array containing alternative server hostnames for the certification request.</value>
		public string[] GetAlternativeHostnames()
		{
			CertificateExtension ext = null;

			for (var i = 0; i < extensions.Count; i++)
			{
				if (extensions[i].Oid == "2.5.29.17")
				{
					ext = extensions[i];
					break;
				}
			}

			if (ext == null)
				return null;

			var altNames = new galnovex.tunzb();
			// ext.Value is parsed into a tunzb. Names from pgqap with ndtpd.chwzv come first, then
			// the addresses from yscwm in their ToString form.
			galnovex.kpdfr.euagg(altNames, ext.Value);

			var names = new List<string>();

			foreach (var name in altNames.pgqap(galnovex.ndtpd.chwzv))
				names.Add(name);

			foreach (IPAddress addr in altNames.yscwm())
				names.Add(addr.ToString());

			// An extension that yields neither kind also returns null, never an empty array.
			return names.Count == 0 ? null : names.ToArray();
		}

		/// <summary>
		/// Gets a value that represents a collection of certification request attributes.
		/// </summary>
		/// <value>A <see cref="T:Rebex.Security.Cryptography.Pkcs.CryptographicAttributeCollection"/> value that represents a collection of cryptographic attributes.</value>
		public CryptographicAttributeCollection Attributes
		{
			get { return requestInfo.Attributes; }
		}

		/// <summary>
		/// Gets a value that represents a collection of certificate extensions.
		/// </summary>
		/// <value>A <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateExtensionCollection"/> value that represents a collection of certificate extensions.</value>
		/// <remarks>Extension value is stored in the request attribute called Extension Request.</remarks>
		public CertificateExtensionCollection CertificateExtensions
		{
			// Changes count only before signing, when SignRequestInfo encodes them into an
			// attribute. A decoded request's collection comes from that attribute.
			get { return extensions; }
		}

		/// <summary>
		/// Converts the <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificationRequest"/> instance to an array of bytes
		/// </summary>
		/// <returns>The converted bytes array.</returns>
		/// <exception cref="InvalidOperationException"><see cref="CertificationRequest"/> is not signed yet.</exception>
		public byte[] Encode()
		{
			EnsureSigned();
			return galnovex.gqxtn.gelyr(this);
		}

		#region ASN.1 - decoding implementation

		void galnovex.owhmv.mukxj(galnovex.impwc tag, bool constructed, int index)
		{
			galnovex.kpdfr.jrjjg(galnovex.impwc.nrdnv, tag, constructed);
		}

		/// <summary>
		/// Children arrive by position: 0 is the request info, kept as a hpylg so its bytes survive
		/// for verification; 1 is the algorithm; 2 is the signature.
		/// </summary>
		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc tag, bool constructed, int index)
		{
			switch (index)
			{
			case 0: requestInfoData = new galnovex.hpylg(); return requestInfoData;
			case 1: signatureAlgorithm = new AlgorithmIdentifier(); return signatureAlgorithm;
			case 2: signature = new galnovex.ojkzr(); return signature;
			default: return null;
			}
		}

		void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void galnovex.owhmv.bcyuv()
		{
			// All three parts are required. The stored info bytes are then parsed again into
			// CertificationRequestInfo, whose own bcyuv demands version, subject and key.
			if (requestInfoData == null)
				throw new CryptographicException("Certificate request info not found in certification request.");
			if (signatureAlgorithm == null)
				throw new CryptographicException("Signature algorithm not found in certification request.");
			if (signature == null)
				throw new CryptographicException("Signature not found in certification request.");

			requestInfo = new galnovex.CertificationRequestInfo();
			galnovex.kpdfr.euagg(requestInfo, requestInfoData.qkwyu);

			subjectName = requestInfo.Subject.bjwvt();

			// Every attribute is scanned, so if several Extension Request attributes carry values
			// the last one wins, and only the first value of each is used. If none match, the line
			// after the loop supplies an empty collection, so CertificateExtensions is never null.
			foreach (CryptographicAttributeNode attr in requestInfo.Attributes)
			{
				if (attr.Oid.Value != "1.2.840.113549.1.9.14")
					continue;

				if (attr.Values.Count != 0)
				{
					var ext = attr.Values[0];
					extensions = new CertificateExtensionCollection(ext);
					extensions.sqpre(); // lock
				}
			}

			// must be set
			extensions = extensions ?? new CertificateExtensionCollection();
		}

		void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
		{
			// Writes the stored bytes rather than a re-encoding of requestInfo, so the signature
			// stays valid for the output.
			writer.mbjqr(new galnovex.owhmv[] { requestInfoData, signatureAlgorithm, signature });
		}

		#endregion
	}
}


namespace galnovex
{
	internal class CertificationRequestInfo : owhmv
	{
		private readonly CryptographicAttributeCollection attributes = new CryptographicAttributeCollection();

		private wfcpp version;
		private DistinguishedNameNode subject;
		private Rebex.Security.Cryptography.Pkcs.PublicKeyInfo publicKeyInfo;

		internal CertificationRequestInfo()
		{
			version = new wfcpp(0); // v1 only
		}

		public DistinguishedName Subject
		{
			get { return subject.Name; }
			// Null clears the subject. Otherwise the name is wrapped in a DistinguishedNameNode
			// that also keeps its ToArray bytes for encoding.
			set
			{
				if (value == null)
				{
					subject = null;
					return;
				}
				subject = new DistinguishedNameNode(value);
			}
		}

		public CryptographicAttributeCollection Attributes
		{
			get { return attributes; }
		}

		public PublicKeyInfo SubjectPublicKeyInfo
		{
			get { return publicKeyInfo; }
			set { publicKeyInfo = value; }
		}

		void owhmv.mukxj(impwc tag, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, tag, constructed);
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			// Positions 0 to 2 fill version, subject and key. Index 65536 wraps the readonly
			// attributes collection with number 0 and impwc.dpgtd, so decoded attributes land in
			// the same collection the Attributes property returns.
			switch(index)
			{
			case 0: version = new wfcpp(); return version;
			case 1: subject = new DistinguishedNameNode(); return subject;
			case 2: publicKeyInfo = new PublicKeyInfo(); return publicKeyInfo;
			case 65536: return new prawo(attributes, 0, impwc.dpgtd);
			default: return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			// Version, subject and key are required; after these checks vbtzs runs on the key and
			// sqpre on the attributes.
			if (version == null) throw new CryptographicException("Version not found in public key and challenge.");
			if (subject == null) throw new CryptographicException("Subject not found in public key and challenge.");
			if (publicKeyInfo == null) throw new CryptographicException("Public key info not found in public key and challenge.");

			publicKeyInfo.vbtzs();
			attributes.sqpre();
		}

		void owhmv.bbgut(gqxtn writer)
		{
			// The attributes element is always written, even when empty; it follows the key
			// with the same wrapping that decoding reads.
			writer.mbjqr(new owhmv[] { version, subject, publicKeyInfo, new prawo(attributes, 0, impwc.dpgtd) });
		}
	}
}
