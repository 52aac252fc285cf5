/*
 * Carries the flags read by SystemCertificateEngine.Bind when it attaches a private key to a
 * certificate. Each flag defaults to false.
 */
namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Holds information about <see cref="CertificateKeyParameters"/>.
	/// </summary>
	public class CertificateKeyParameters
	{
		/// <summary>
		/// Backs ForceLocalMachineStore. Bind ORs it with the engine's own local-machine flag, so
		/// setting it to false cannot override the local-machine engine.
		/// </summary>
		private bool _protectCertificateStore;
		private bool _useLegacyKeyStorage;
		private bool _backcompatRermanentBindDocumentedReturnValue;

		/// <summary>
		/// Gets or sets the value of whether to store the certificate and its private key in
		/// the local machine store instead of the current user store.
		/// </summary>
		public bool ForceLocalMachineStore
		{
			get { return _protectCertificateStore; }
			set { _protectCertificateStore = value; }
		}

		/// <summary>
		/// Gets or sets the value of whether to store keys in the legacy way.
		/// </summary>
		public bool PreferLegacyKeyStore
		{
			get { return _useLegacyKeyStorage; }
			set { _useLegacyKeyStorage = value; }
		}

		/// <summary>
		/// Internal only. Bind passes it unchanged as the last argument to
		/// CertificateUtils.BindPersistentKey and ignores it on the RuntimeCsp2 path.
		/// </summary>
		internal bool BackcompatRermanentBindDocumentedReturnValue
		{
			get { return _backcompatRermanentBindDocumentedReturnValue; }
			set { _backcompatRermanentBindDocumentedReturnValue = value; }
		}
	}
}
