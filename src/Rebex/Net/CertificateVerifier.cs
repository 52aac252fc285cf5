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
		/// Describes a refused peer certificate: the side ("client" or "server"), the leaf subject, the verdict and the expected server name if any.
		/// </summary>
		internal static string jsshk(TlsCertificateAcceptance acceptance, string side, CertificateChain chain, string serverName)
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
			return sb.ToString();
		}

		/// <summary>
		/// Whether a certificate name (possibly a leftmost "*." wildcard covering one label) matches the host name.
		/// </summary>
		internal static bool NameMatches(string certificateName, string hostName)
		{
			if (string.IsNullOrEmpty(certificateName) || string.IsNullOrEmpty(hostName))
			{
				return false;
			}
			string name = certificateName.TrimEnd('.');
			string host = hostName.TrimEnd('.');
			if (name.StartsWith("*.", StringComparison.Ordinal))
			{
				int dot = host.IndexOf('.');
				if (dot <= 0)
				{
					return false;
				}
				return string.Equals(name.Substring(2), host.Substring(dot + 1), StringComparison.OrdinalIgnoreCase);
			}
			return string.Equals(name, host, StringComparison.OrdinalIgnoreCase);
		}

		private sealed class AcceptAllVerifier : CertificateVerifier
		{
			public override TlsCertificateAcceptance Verify(ISocket socket, string commonName, CertificateChain chain)
			{
				return TlsCertificateAcceptance.Accepted;
			}
		}

		/// <summary>
		/// Refuses an empty chain and a leaf that does not name the expected server. Trust in the issuing
		/// authority needs chain validation through CertificateChain, which the build does not hold yet;
		/// until it does, a chain that passes the other checks is refused as UnknownAuthority.
		/// </summary>
		private sealed class DefaultVerifier : CertificateVerifier
		{
			public override TlsCertificateAcceptance Verify(ISocket socket, string commonName, CertificateChain chain)
			{
				if (chain == null || chain.Count == 0 || chain.LeafCertificate == null)
				{
					return TlsCertificateAcceptance.Bad;
				}
				if (commonName != null)
				{
					bool matched = false;
					string[] names = chain.LeafCertificate.GetCommonNames();
					for (int i = 0; names != null && i < names.Length && !matched; i++)
					{
						matched = NameMatches(names[i], commonName);
					}
					if (!matched)
					{
						return TlsCertificateAcceptance.CommonNameMismatch;
					}
				}
				return TlsCertificateAcceptance.UnknownAuthority;
			}
		}
	}
}
