using System;
using System.Text;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Built-in certificate verifiers: Default checks the chain and the server name, AcceptAll accepts every chain.
	/// </summary>
	public abstract class CertificateVerifier : ICertificateVerifier
	{
		/// <summary>
		/// The verifier that checks the presented chain and the expected server name.
		/// </summary>
		public static readonly ICertificateVerifier Default = new DefaultVerifier();

		/// <summary>
		/// A verifier that accepts every certificate chain.
		/// </summary>
		public static readonly ICertificateVerifier AcceptAll = new AcceptAllVerifier();

		/// <summary>
		/// Verifies the chain presented over the socket; commonName is the expected server name, or null when none is checked.
		/// </summary>
		public abstract TlsCertificateAcceptance Verify(ISocket socket, string commonName, CertificateChain chain);

		/// <summary>
		/// The error for a refused peer certificate; its message names the side ("client" or "server"), the leaf subject, the verdict and the expected server name if any.
		/// </summary>
		internal static Exception jsshk(TlsCertificateAcceptance acceptance, string side, CertificateChain chain, string serverName)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("The ").Append(side).Append(" certificate");
			Certificate leaf = chain != null ? chain.LeafCertificate : null;
			if (leaf != null)
			{
				sb.Append(" ('").Append(leaf.GetSubjectName()).Append("')");
			}
			sb.Append(" was not accepted: ").Append(acceptance).Append('.');
			if (!string.IsNullOrEmpty(serverName))
			{
				sb.Append(" Expected name: '").Append(serverName).Append("'.");
			}
			return new TlsException(sb.ToString());
		}

		private sealed class AcceptAllVerifier : CertificateVerifier
		{
			public override TlsCertificateAcceptance Verify(ISocket socket, string commonName, CertificateChain chain)
			{
				return TlsCertificateAcceptance.Accepted;
			}
		}

		/// <summary>
		/// Refuses an empty chain; otherwise validates the chain (CertificateChain.Validate) against the
		/// roots trusted by the default engine and the expected server name, and turns the first problem
		/// found into the verdict.
		/// </summary>
		private sealed class DefaultVerifier : CertificateVerifier
		{
			public override TlsCertificateAcceptance Verify(ISocket socket, string commonName, CertificateChain chain)
			{
				if (chain == null || chain.Count == 0 || chain.LeafCertificate == null)
				{
					return TlsCertificateAcceptance.Bad;
				}
				ValidationResult result = chain.Validate(commonName, ValidationOptions.SkipRevocationCheck, CertificateChain.GetDefaultEngine());
				if (result.Valid)
				{
					return TlsCertificateAcceptance.Accepted;
				}
				ValidationStatus status = result.Status;
				if ((status & ValidationStatus.UnsupportedSignatureAlgorithm) != 0)
				{
					return TlsCertificateAcceptance.UnsupportedSignatureAlgorithm;
				}
				if ((status & (ValidationStatus.SignatureNotValid | ValidationStatus.InvalidBasicConstraints)) != 0)
				{
					return TlsCertificateAcceptance.Bad;
				}
				if ((status & ValidationStatus.TimeNotValid) != 0)
				{
					return TlsCertificateAcceptance.Expired;
				}
				if ((status & (ValidationStatus.RootNotTrusted | ValidationStatus.IncompleteChain)) != 0)
				{
					return TlsCertificateAcceptance.UnknownAuthority;
				}
				return TlsCertificateAcceptance.CommonNameMismatch;
			}
		}
	}
}
