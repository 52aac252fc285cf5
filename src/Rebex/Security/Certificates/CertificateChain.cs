using System;
using System.Collections;
using System.Collections.Generic;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a certificate chain: the leaf certificate first, followed by the certificates
	/// that issued it, each one issued by the next.
	/// </summary>
	public class CertificateChain : IEnumerable<Certificate>
	{
		private readonly List<Certificate> certificates;

		/// <summary>
		/// Initializes an empty certificate chain.
		/// </summary>
		public CertificateChain()
		{
			this.certificates = new List<Certificate>();
		}

		/// <summary>
		/// Initializes a certificate chain from the given certificates, the leaf certificate first.
		/// </summary>
		/// <param name="certificates">Certificates of the chain.</param>
		public CertificateChain(params Certificate[] certificates)
		{
			if (certificates == null)
				throw new ArgumentNullException("certificates");

			this.certificates = new List<Certificate>(certificates);
		}

		/// <summary>
		/// Gets the number of certificates in the chain.
		/// </summary>
		public int Count
		{
			get { return this.certificates.Count; }
		}

		/// <summary>
		/// Gets the certificate at the given position; the leaf certificate is at position 0.
		/// </summary>
		/// <param name="index">Position of the certificate.</param>
		public Certificate this[int index]
		{
			get { return this.certificates[index]; }
		}

		/// <summary>
		/// Gets the leaf (end entity) certificate, or null when the chain is empty.
		/// </summary>
		public Certificate LeafCertificate
		{
			get { return this.certificates.Count == 0 ? null : this.certificates[0]; }
		}

		/// <summary>
		/// Appends a certificate at the end of the chain, as the issuer of the last certificate.
		/// </summary>
		/// <param name="certificate">Certificate to append.</param>
		public void Add(Certificate certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			this.certificates.Add(certificate);
		}

		/// <summary>
		/// Returns a new chain that holds the same certificates in the same order; changes to one
		/// chain do not affect the other.
		/// </summary>
		internal CertificateChain CloneChain()
		{
			return new CertificateChain(this.certificates.ToArray());
		}

		/// <summary>
		/// Returns an enumerator over the certificates, the leaf certificate first.
		/// </summary>
		public IEnumerator<Certificate> GetEnumerator()
		{
			return this.certificates.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
