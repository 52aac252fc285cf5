using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	/// <summary>
	/// The CertID structure of an OCSP request or response (RFC 6960, section 4.1.1): the hash
	/// algorithm, the hashes of the issuer's name and key, and the certificate serial number.
	/// </summary>
	internal class CertIdentifier : IAsn1
	{
		private AlgorithmIdentifier _hashAlgorithm;
		private Asn1OctetString _issuerNameHash;
		private Asn1OctetString _issuerKeyHash;
		private Asn1Integer _serialNumber;

		/// <summary>
		/// Used while decoding; the fields stay null until ResolveObject fills them.
		/// </summary>
		public CertIdentifier()
		{
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			Asn1Decoder.Accept(Asn1NestingMode.Sequence, mode, isProtected);
		}

		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			// The four fields are untagged and arrive in order.
			switch (tagNumber)
			{
				case 0:
					this._hashAlgorithm = new AlgorithmIdentifier();
					return this._hashAlgorithm;
				case 1:
					this._issuerNameHash = new Asn1OctetString();
					return this._issuerNameHash;
				case 2:
					this._issuerKeyHash = new Asn1OctetString();
					return this._issuerKeyHash;
				case 3:
					this._serialNumber = new Asn1Integer();
					return this._serialNumber;
				default:
					return null;
			}
		}

		void IAsn1.ComposeOut()
		{
			if (this._hashAlgorithm == null)
				throw new CryptographicException("HashAlgorithm not found in CertID.");

			if (this._issuerNameHash == null)
				throw new CryptographicException("IssuerNameHash not found in CertID.");

			if (this._issuerKeyHash == null)
				throw new CryptographicException("IssuerKeyHash not found in CertID.");

			if (this._serialNumber == null)
				throw new CryptographicException("SerialNumber not found in CertID.");
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length) { }

		void IAsn1.Explode(Asn1Tamer target)
		{
			target.Bundle(new IAsn1[] { this._hashAlgorithm, this._issuerNameHash, this._issuerKeyHash, this._serialNumber });
		}
	}
}
