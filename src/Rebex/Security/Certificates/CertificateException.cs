using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents an error that is caused by Cryptographic API or by the certificate itself.
	/// </summary>
	/// <exclude />
	[Serializable]
	internal class CertificateException : CryptographicException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateException"/> class.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected CertificateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateException"/> class.
		/// </summary>
		public CertificateException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateException"/> class.
		/// </summary>
		public CertificateException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
