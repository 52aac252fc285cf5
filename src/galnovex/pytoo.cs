/*
 * Models an X.509 certificate as three top-level parts: the to-be-signed body, the signature
 * algorithm and the signature value. The building constructor assembles the body from subject,
 * issuer, key, validity and extensions, then encodes and signs it. On decoding, tbfyx fills the
 * three parts, and bcyuv then parses the stored body bytes into hbcoh and checks that its
 * algorithm matches the outer one. The getters read from that parsed body, and kgmyx checks the
 * signature against an issuer certificate.
 */
using System;
using System.IO;
using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex {
	internal class pytoo : owhmv {

		private hpylg tbsCertificateData;
		private AlgorithmIdentifier signatureAlgorithm;
		private ojkzr signatureValue;

		private hbcoh tbsCertificate;

		private bool isNotCertificate;

		internal pytoo(cebtg signer, DistinguishedName subject, byte[] subjectIdentifier, DistinguishedName issuer, PublicKeyInfo publicKeyInfo, CertificateExtensionCollection extensions, DateTime validFrom, DateTime expires) {
			this.signatureAlgorithm = signer.pzqwn;

			tbsCertificate = new hbcoh(subject, subjectIdentifier, issuer, publicKeyInfo, signatureAlgorithm, new lpuif(validFrom, expires));
			// The extensions are copied and sqpre runs before encoding, so the signed bytes show
			// the collection after that call. The body must be complete before zixtl, because the
			// signature covers exactly those bytes.
			foreach (var i in extensions) {
				tbsCertificate.gsjcr.Add(i);
			}
			tbsCertificate.gsjcr.sqpre();

			byte[] tbs = zixtl();
			byte[] signature = signer.hjozf(tbs);

			// The encoded body is kept as raw bytes, so later encoding and verification reuse the
			// exact signed bytes.
			this.tbsCertificateData = new hpylg(tbs);
			this.signatureValue = new ojkzr(signature, 0);
		}

		/// <summary>
		/// Encodes only the body, which gives the byte string the signer signs.
		/// </summary>
		internal byte[] zixtl() {
			using (MemoryStream memStream = new MemoryStream()) {
				gqxtn encoder = new gqxtn(memStream);

				encoder.xpntr();
				encoder.nwrei(tbsCertificate);
				encoder.nliuj();

				encoder.exwly();
				return memStream.ToArray();
			}
		}

		public pytoo(byte[] data) {
			kpdfr.euagg(this, data);
		}

		private pytoo() {
		}

		/// <summary>
		/// Returns null instead of throwing when decoding fails after the first element showed the
		/// input is not a certificate. Any other failure is rethrown.
		/// </summary>
		public static pytoo fehwa(byte[] buffer) {
			pytoo result = new pytoo();
			try {
				kpdfr.euagg(result, buffer);
			} catch (System.Security.Cryptography.CryptographicException) {
				if (result.isNotCertificate) {
					return null;
				}
				throw;
			}
			return result;
		}

		public byte[] mckup() {
			return aqjgp.dzvnc(tbsCertificate.izwxb);
		}

		public AlgorithmIdentifier upprl {
			get {
				return signatureAlgorithm;
			}
		}

		public DistinguishedName jzgch {
			get {
				return this.tbsCertificate.foasz;
			}
		}

		public DistinguishedName vgrrk {
			get { return this.tbsCertificate.oueyk; }

		}

		public AlgorithmIdentifier qriqh {
			get { return this.tbsCertificate.ayafj.KeyAlgorithm; }
		}

		public byte[] fsnix() {
			return this.tbsCertificate.ayafj.ToBytes();
		}

		public DateTime znzzx {
			get { return this.tbsCertificate.dkkwr.jrfdu; }
		}

		public DateTime pczpk {
			get { return this.tbsCertificate.dkkwr.pjlut; }
		}

		public CertificateExtensionCollection vclxb {
			get { return this.tbsCertificate.gsjcr; }
		}

		/// <summary>
		/// Hashes the stored body bytes with the hash named by the signature algorithm.
		/// </summary>
		public byte[] dmpzd() {
			return HashingAlgorithm.ComputeHash(this.signatureAlgorithm.idgim(true), tbsCertificateData.qkwyu);
		}

		/// <summary>
		/// Verifies in PKCS signature format over the body bytes as they were read, not as
		/// re-encoded, using the issuer certificate passed in.
		/// </summary>
		public bool kgmyx(Certificate cert) {
			SignatureParameters signParams = new SignatureParameters();
			signParams.HashAlgorithm = this.signatureAlgorithm.idgim(true);
			signParams.Format = SignatureFormat.Pkcs;

			return cert.VerifyMessage(this.tbsCertificateData.qkwyu, this.signatureValue.sqhje, signParams);
		}

		public byte[] hdwoe() {
			return aqjgp.dzvnc(signatureValue.sqhje);
		}

		public int gfmsu() {
			return tbsCertificate.ptnhl();
		}

		void owhmv.mukxj(impwc value, bool isConstructed, int lengthType) {
			kpdfr.jrjjg(impwc.nrdnv, value, isConstructed);
		}

		/// <summary>
		/// The decoder calls this for each top-level child by position: 0 is the body, 1 the
		/// algorithm and 2 the signature value. Other positions return null and are not stored. If
		/// the first child has the xdjgr tag, the input is marked as not a certificate.
		/// </summary>
		owhmv owhmv.tbfyx(impwc value, bool isConstructed, int lengthType) {
			switch (lengthType) {
				case 0: {
						if (value == impwc.xdjgr) {
							isNotCertificate = true;
							return null;
						}
						this.tbsCertificateData = new hpylg();
						return this.tbsCertificateData;
					}
				case 1:
					signatureAlgorithm = new AlgorithmIdentifier();
					return signatureAlgorithm;
				case 2: {
						this.signatureValue = new ojkzr();
						return this.signatureValue;
					}
			}
			return null;
		}

		void owhmv.izzcn(byte[] value, int off, int length) {
		}

		/// <summary>
		/// Runs after all children are read. All three parts must be present. The body is then
		/// parsed, and its inner algorithm identifier must encode to the same bytes as the outer
		/// one, or decoding fails.
		/// </summary>
		void owhmv.bcyuv() {
			if (tbsCertificateData == null) {
				throw new System.Security.Cryptography.CryptographicException("TBSCertificate not found in certificate.");
			}
			if (signatureAlgorithm == null) {
				throw new System.Security.Cryptography.CryptographicException("Signature algorithm not found in certificate.");
			}
			if (signatureValue == null) {
				throw new System.Security.Cryptography.CryptographicException("Signature not found in certificate.");
			}

			this.tbsCertificate = new hbcoh();
			kpdfr.euagg(this.tbsCertificate, this.tbsCertificateData.qkwyu);

			byte[] signatureAlgorithmBytes = gqxtn.gelyr(signatureAlgorithm);
			byte[] algIdentBytes = gqxtn.gelyr(tbsCertificate.ifucw);

			if (!wfcpp.xcyzt(signatureAlgorithmBytes, algIdentBytes)) {
				throw new System.Security.Cryptography.CryptographicException("Signature algorithms do not match.");
			}
		}

		/// <summary>
		/// Writes the three parts in certificate order: body, algorithm, signature.
		/// </summary>
		void owhmv.bbgut(gqxtn encoder) {
			encoder.mbjqr(new owhmv[] { tbsCertificateData, signatureAlgorithm, signatureValue });
		}
	}
}
