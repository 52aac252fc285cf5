/*
 * Carries the validation flags and the expected server name that SystemCertificateEngine.Validate
 * passes on to the chain.
 */
namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Holds certificate validation options.
	/// </summary>
	internal class CertificateValidationParameters
	{
		/// <summary>
		/// Specifies validation parameters of the validation.
		/// </summary>
		public ValidationOptions Options { get; set; }

		/// <summary>
		/// Gets or sets a server name to be used for validation.
		/// </summary>
		public string ServerName { get; set; }

		/// <summary>
		/// The public constructor calls this with ValidationOptions.None and a null server name,
		/// which is also what Validate uses when given no parameters.
		/// </summary>
		internal CertificateValidationParameters(ValidationOptions options, string serverName)
		{
			this.Options = options;
			this.ServerName = serverName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateValidationParameters"/> class.
		/// </summary>
		public CertificateValidationParameters()
			: this(ValidationOptions.None, null)
		{
		}
	}
}
