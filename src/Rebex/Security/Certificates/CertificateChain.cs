using System;
using System.Collections;
using System.Collections.Generic;
using System.Formats.Asn1;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a certificate chain: the leaf certificate first, followed by the certificates
	/// that issued it, each one issued by the next.
	/// </summary>
	public class CertificateChain : IEnumerable<Certificate>, IDisposable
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
			return certificate.gtwrw;
		}

		/// <summary>
		/// Validates the chain against the roots trusted by the default engine.
		/// </summary>
		/// <param name="options">Validation options.</param>
		/// <returns>The validation result.</returns>
		public ValidationResult Validate(ValidationOptions options)
		{
			return Validate(null, options, GetDefaultEngine());
		}

		/// <summary>
		/// Validates the chain: every certificate must be within its validity period, signed by
		/// the next one (the last one by itself), and every issuer must be a CA whose path length
		/// allows the certificates below it. The chain must end in a self-signed root in the
		/// engine's root store, and the leaf must match the server name unless
		/// ValidationOptions.IgnoreCnNotMatch is given. Revocation is not checked.
		/// </summary>
		/// <param name="serverName">Expected server name; null skips the name check.</param>
		/// <param name="options">Validation options.</param>
		/// <param name="engine">Engine whose root store decides which roots are trusted; null trusts none.</param>
		internal ValidationResult Validate(string serverName, ValidationOptions options, CertificateChainEngine engine)
		{
			ValidationResult result = new ValidationResult(true, 0, 0);
			if (this.certificates.Count == 0)
			{
				result.gckfm(false, (long)ValidationStatus.IncompleteChain);
				return result;
			}

			DateTime now = DateTime.UtcNow;
			for (int i = 0; i < this.certificates.Count; i++)
			{
				Certificate certificate = this.certificates[i];
				if (now < certificate.EffectiveDate || now > certificate.ExpirationDate)
					result.gckfm(false, (long)ValidationStatus.TimeNotValid);

				if (i + 1 < this.certificates.Count)
				{
					Certificate issuer = this.certificates[i + 1];
					if (!certificate.GetIssuer().Equals(issuer.GetSubject()) || !certificate.zfpnz(issuer))
						result.gckfm(false, (long)ValidationStatus.SignatureNotValid);
				}

				// The leaf needs no CA rights; an issuer at position i has i - 1 intermediate
				// certificates below it.
				if (i > 0 && !AllowsIssuing(certificate, i - 1))
					result.gckfm(false, (long)ValidationStatus.InvalidBasicConstraints);
			}

			Certificate last = this.certificates[this.certificates.Count - 1];
			if (!last.GetSubject().Equals(last.GetIssuer()))
				result.gckfm(false, (long)ValidationStatus.IncompleteChain);
			else if (!last.zfpnz(last))
				result.gckfm(false, (long)ValidationStatus.SignatureNotValid);
			else if (engine == null || !engine.IsTrustedRoot(last))
				result.gckfm(false, (long)ValidationStatus.RootNotTrusted);

			result.xarag(this.certificates[0], serverName, options);
			return result;
		}

		/// <summary>
		/// Returns whether the certificate's basic constraints extension (RFC 5280, 4.2.1.9) makes
		/// it a CA whose path length constraint, if any, allows the given number of intermediate
		/// certificates below it. A certificate without the extension is not a CA.
		/// </summary>
		private static bool AllowsIssuing(Certificate certificate, int intermediatesBelow)
		{
			CertificateExtension extension = certificate.Extensions["2.5.29.19"];
			if (extension == null)
				return false;

			try
			{
				AsnReader constraints = new AsnReader(extension.Value, AsnEncodingRules.BER).ReadSequence();
				bool ca = false;
				if (constraints.HasData && constraints.PeekTag().HasSameClassAndValue(System.Formats.Asn1.Asn1Tag.Boolean))
					ca = constraints.ReadBoolean();
				if (!ca)
					return false;

				if (constraints.HasData)
				{
					int pathLength;
					if (!constraints.TryReadInt32(out pathLength) || intermediatesBelow > pathLength)
						return false;
				}
				return true;
			}
			catch (AsnContentException)
			{
				return false;
			}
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
		internal CertificateChain isjyy()
		{
			return new CertificateChain(this.certificates.ToArray());
		}

		/// <summary>
		/// Releases the chain's hold on its certificates; the chain is empty afterwards. Chains
		/// made by <see cref="isjyy"/> keep their certificates.
		/// </summary>
		public void Dispose()
		{
			this.certificates.Clear();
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
