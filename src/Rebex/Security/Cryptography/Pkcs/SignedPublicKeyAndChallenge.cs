/*
 * Parses an encoded signed public key and challenge into three parts: the signed body, the
 * signature algorithm and the signature. The constructor starts parsing, and Unpack creates the
 * element for each sequence position. Prepare rejects any missing part and then parses the signed
 * body again to get the key and challenge into parsedContent. Validate and PublicKey read that
 * parsed content.
 */
using Rebex;
using galnovex;
using Rebex.Security.Certificates;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
    internal class SignedPublicKeyAndChallenge : owhmv {
        private PublicKeyAndChallenge publicKeyAndChallenge;
        private AlgorithmIdentifier signatureAlgorithm;
        private ojkzr signature;
        private ParsedPublicKeyAndChallenge parsedContent;
        public SignedPublicKeyAndChallenge(byte[] request) {
            kpdfr.euagg(this, request);
        }
        /// <summary>
        /// Verifies the signature over the encoded body with the enclosed key, using the hash named
        /// by the algorithm identifier, then compares the challenge by ordinal string equality;
        /// either failure returns false.
        /// </summary>
        public bool Validate(string challenge) {
            using (AsymmetricKeyAlgorithm a = new AsymmetricKeyAlgorithm()) {
                a.ImportKey(parsedContent.Key);
                SignatureParameters b = new SignatureParameters();
                b.HashAlgorithm = signatureAlgorithm.idgim(true);
                byte[] d = publicKeyAndChallenge.Encoded;
                if (!a.VerifyMessage(d, signature.sqhje, b)) {
                    return false;
                }
            }
            if (parsedContent.Challenge != challenge) {
                return false;
            }
            return true;
        }
        public PublicKeyInfo PublicKey {
            get {
                return parsedContent.Key;
            }
        }

        void owhmv.mukxj(impwc p0, bool p1, int p2) {
            kpdfr.jrjjg(impwc.nrdnv, p0, p1);
        }
        owhmv owhmv.tbfyx(impwc p0, bool p1, int p2) {
            // Sequence positions map as 0 to the signed body, 1 to the algorithm identifier and 2
            // to the signature; any later position returns null.
            switch (p2) {
            case 0:
                publicKeyAndChallenge = new PublicKeyAndChallenge();
                return publicKeyAndChallenge;
            case 1:
                signatureAlgorithm = new AlgorithmIdentifier();
                return signatureAlgorithm;
            case 2:
                signature = new ojkzr();
                return signature;
            default:
                return null;
            }
        }
        void owhmv.izzcn(byte[] p0, int p1, int p2) {
        }

        void owhmv.bcyuv() {
            if (publicKeyAndChallenge == null) {
                throw new System.Security.Cryptography.CryptographicException("Public key and challenge not found in SPKAC.");
            }
            if (signatureAlgorithm == null) {
                throw new System.Security.Cryptography.CryptographicException("Signature algorithm not found in SPKAC.");
            }
            if (signature == null) {
                throw new System.Security.Cryptography.CryptographicException("Signature not found in SPKAC.");
            }
            parsedContent = new ParsedPublicKeyAndChallenge();
            // Reads key and challenge from the same encoded bytes Validate checks the signature
            // against.
            kpdfr.euagg(parsedContent, publicKeyAndChallenge.Encoded);
        }
        void owhmv.bbgut(gqxtn p0) {
            // Writes the parts in the same order Unpack reads them.
            p0.mbjqr(new owhmv[] { publicKeyAndChallenge, signatureAlgorithm, signature });
        }
    }
}
