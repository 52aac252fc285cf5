namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Settings for creating or verifying a signature: the hash algorithm, the signature format
	/// and the padding scheme.
	/// </summary>
	public class SignatureParameters
	{
		private HashingAlgorithmId hashAlgorithm;
		private SignatureFormat format;
		private SignaturePaddingScheme paddingScheme;

		/// <summary>
		/// Creates parameters with SHA-1, the native format and the default padding scheme.
		/// </summary>
		public SignatureParameters()
		{
			this.hashAlgorithm = HashingAlgorithmId.SHA1;
			this.format = SignatureFormat.Native;
			this.paddingScheme = SignaturePaddingScheme.Default;
		}

		/// <summary>
		/// Gets or sets the hash algorithm that the message is hashed with.
		/// </summary>
		public HashingAlgorithmId HashAlgorithm
		{
			get { return this.hashAlgorithm; }
			set { this.hashAlgorithm = value; }
		}

		/// <summary>
		/// Gets or sets the encoding of DSA and ECDSA signatures.
		/// </summary>
		public SignatureFormat Format
		{
			get { return this.format; }
			set { this.format = value; }
		}

		/// <summary>
		/// Gets or sets the padding scheme of RSA signatures.
		/// </summary>
		public SignaturePaddingScheme PaddingScheme
		{
			get { return this.paddingScheme; }
			set { this.paddingScheme = value; }
		}
	}
}
