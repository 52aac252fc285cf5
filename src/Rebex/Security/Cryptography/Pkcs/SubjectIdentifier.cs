using Rebex.Security.Certificates;
using Rebex.Security.Cryptography.Internal;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Identifies the certificate of a signer, recipient or originator, either by issuer and
	/// serial number, by subject key identifier, or by the originator's public key.
	/// </summary>
	public class SubjectIdentifier
	{
		private readonly SubjectIdentifierType type;
		private readonly DistinguishedName issuer;
		private readonly byte[] serialNumber;
		private readonly byte[] subjectKeyIdentifier;

		internal SubjectIdentifier(IssuerAndSerialNumber issuerSerial)
		{
			this.type = SubjectIdentifierType.IssuerAndSerialNumber;
			this.issuer = issuerSerial.Issuer;
			this.serialNumber = issuerSerial.SerialNumber;
		}

		internal SubjectIdentifier(Asn1OctetString subjectKeyIdentifier)
		{
			this.type = SubjectIdentifierType.SubjectKeyIdentifier;
			this.subjectKeyIdentifier = subjectKeyIdentifier.Value;
		}

		internal SubjectIdentifier(OriginatorPublicKey originatorKey)
		{
			this.type = SubjectIdentifierType.OriginatorKey;
		}

		/// <summary>
		/// Gets the kind of identifier.
		/// </summary>
		public SubjectIdentifierType Type
		{
			get { return this.type; }
		}

		/// <summary>
		/// Gets the issuer name, or null when the type is not
		/// <see cref="SubjectIdentifierType.IssuerAndSerialNumber"/>.
		/// </summary>
		public DistinguishedName Issuer
		{
			get { return this.issuer; }
		}

		/// <summary>
		/// Gets the serial number, or null when the type is not
		/// <see cref="SubjectIdentifierType.IssuerAndSerialNumber"/>.
		/// </summary>
		public byte[] SerialNumber
		{
			get { return this.serialNumber; }
		}

		/// <summary>
		/// Gets the subject key identifier, or null when the type is not
		/// <see cref="SubjectIdentifierType.SubjectKeyIdentifier"/>.
		/// </summary>
		public byte[] SubjectKeyIdentifier
		{
			get { return this.subjectKeyIdentifier; }
		}
	}
}
