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
		/// Gets the root certificate: the last certificate of the chain when it is self-signed
		/// (its subject is its issuer and its signature verifies with its own key), otherwise null.
		/// </summary>
		public Certificate RootCertificate
		{
			get
			{
				if (this.certificates.Count == 0)
					return null;

				Certificate last = this.certificates[this.certificates.Count - 1];
				return IsSelfSigned(last) ? last : null;
			}
		}

		/// <summary>
		/// Returns the engine whose system stores are searched for issuers by default.
		/// </summary>
		internal static CertificateChainEngine GetDefaultEngine()
		{
			return CertificateChainEngine.LocalMachine;
		}

		/// <summary>
		/// Builds the chain of a certificate: each next certificate is one whose subject is the
		/// previous certificate's issuer and whose key verifies its signature, taken first from
		/// the given store and then from the engine's system stores. Building stops at a
		/// self-signed certificate or when no issuer is found.
		/// </summary>
		/// <param name="certificate">The leaf certificate.</param>
		/// <param name="store">Extra certificates to build from; may be null.</param>
		/// <param name="engine">Engine whose system stores supply issuers; may be null.</param>
		internal static CertificateChain BuildFrom(Certificate certificate, CertificateStore store, CertificateChainEngine engine)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			List<Certificate> candidates = new List<Certificate>();
			if (store != null)
				candidates.AddRange(store.GetCertificates());
			if (engine != null)
				candidates.AddRange(engine.GetIssuerCandidates());

			CertificateChain chain = new CertificateChain(certificate);
			Certificate current = certificate;
			while (!IsSelfSigned(current))
			{
				Certificate issuer = null;
				foreach (Certificate candidate in candidates)
				{
					if (candidate.GetSubject().Equals(current.GetIssuer()) && !chain.Contains(candidate) && current.zfpnz(candidate))
					{
						issuer = candidate;
						break;
					}
				}

				if (issuer == null)
					break;

				chain.Add(issuer);
				current = issuer;
			}
			return chain;
		}

		private bool Contains(Certificate certificate)
		{
			foreach (Certificate item in this.certificates)
			{
				if (item.GetRawCertData().AsSpan().SequenceEqual(certificate.GetRawCertData()))
					return true;
			}
			return false;
		}

		private static bool IsSelfSigned(Certificate certificate)
		{
			return certificate.GetSubject().Equals(certificate.GetIssuer()) && certificate.zfpnz(certificate);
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
