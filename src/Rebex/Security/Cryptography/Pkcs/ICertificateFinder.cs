using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Finds the certificate chain of a signer or recipient given by its subject identifier.
	/// </summary>
	public interface ICertificateFinder
	{
		/// <summary>
		/// Returns the chain of the certificate that the identifier names, or null when none is found.
		/// </summary>
		/// <param name="subjectIdentifier">Identifier of the wanted certificate.</param>
		/// <param name="additional">Extra certificates to search first and to build the chain from; may be null.</param>
		CertificateChain Find(SubjectIdentifier subjectIdentifier, CertificateStore additional);
	}
}
