/*
 * Holds certificates as an ASN.1 SEQUENCE OF, tagged plainly, explicitly or implicitly depending
 * on the constructor. While decoding, each new element goes through the builder method: it creates
 * an empty Certificate, appends it and hands it back to be filled. Membership is checked by
 * comparing raw certificate bytes.
 */
using Rebex.Security.Cryptography;
using Rebex.Security.Internal;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a collection of certificates.
	/// </summary>
	/// <exclude />
	internal class CertificateCollection : CryptographicCollection<Certificate>, Asn1ElementBuilder
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateCollection"/> class.
		/// </summary>
		public CertificateCollection() : base(Asn1Flags.SequenceOf)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateCollection"/> class.
		/// </summary>
		/// <param name="explicit">Whether the collection should be represented by an explicitly tagged SEQUENCE OF sequence.</param>
		internal CertificateCollection(bool @explicit) : base(@explicit ? Asn1Flags.ExplicitSequenceOf : Asn1Flags.ImplicitSequenceOf)
		{
		}

		/// <inheritdoc />
		Asn1ElementBuilder Asn1ElementBuilder.AddNewElement(Asn1Flags flags, bool constructed, int tag)
		{
			// The certificate is appended before it has any content, because the caller fills it
			// after this returns.
			var element = new Certificate();
			InnerList.Add(element);
			return element;
		}

		/// <summary>
		/// Matches by encoded bytes rather than by reference, so a separate instance of the same
		/// certificate counts as contained; null yields false.
		/// </summary>
		internal bool Contains(Certificate certificate)
		{
			if (certificate == null)
				return false;

			// Read once outside the loop so the probe's bytes are not fetched again for every
			// entry.
			var data = certificate.GetRawCertData();
			for (int i = 0; i < Count; i++)
			{
				if (ArrayUtil.AreEqual(data, this[i].GetRawCertData()))
					return true;
			}

			return false;
		}
	}
}
