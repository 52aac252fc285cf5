/*
 * Signs bytes with either a bare key or a certificate's private key, and fixes the signature
 * algorithm identifier and output format at construction. Each constructor sets only one of the
 * two key sources. Signing takes the hash from the stored identifier and passes the data to
 * whichever source was set.
 */
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Certificates;

namespace galnovex {
	internal class gbgpv : cebtg {

		private readonly Certificate certificate;
		private readonly AsymmetricKeyAlgorithm keyAlgorithm;

		private readonly AlgorithmIdentifier signatureAlgorithm;
		private readonly SignatureFormat signatureFormat;

		public AlgorithmIdentifier pzqwn {
			get {
				return signatureAlgorithm;
			}
		}

		public gbgpv(AsymmetricKeyAlgorithm algorithmKey, SignatureHashAlgorithm? hashAlgorithm) {
			this.keyAlgorithm = algorithmKey;
			this.signatureAlgorithm = algorithmKey.zxqio(hashAlgorithm);
			// EdDSA keys sign in their native encoding, and every other key uses the IEEE 1363
			// format.
			this.signatureFormat = algorithmKey.Algorithm == AsymmetricKeyAlgorithmId.EdDsa ? SignatureFormat.Native : SignatureFormat.Ieee1363;
		}

		public gbgpv(Certificate cert, SignatureHashAlgorithm? hashAlgorithm) {
			this.certificate = cert;
			this.signatureAlgorithm = AlgorithmIdentifier.jjasc(cert.huwjm(), hashAlgorithm);
			this.signatureFormat = cert.KeyAlgorithm==KeyAlgorithm.ED25519 ? SignatureFormat.Native : SignatureFormat.Ieee1363;
		}

		public byte[] hjozf(byte[] data) {

			HashingAlgorithmId hashOid = signatureAlgorithm.idgim(true);

			SignatureParameters signParams = new SignatureParameters();
			signParams.HashAlgorithm = hashOid;
			signParams.Format = this.signatureFormat;

			// The certificate is used whenever one was given; otherwise the key from the other
			// constructor signs.
			if (certificate != null) {
				return this.certificate.SignMessage(data, signParams);
			} else {
				return this.keyAlgorithm.SignMessage(data, signParams);
			}
		}
	}
}
