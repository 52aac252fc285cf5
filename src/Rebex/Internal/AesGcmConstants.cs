namespace Rebex.Internal
{
	/// <summary>
	/// Contains sizes and messages used by the AES-GCM implementation.
	/// </summary>
	internal static class AesGcmConstants
	{
		public const int ExplicitNonceLength = 8;
		public const int BlockSize = 16;
		public const int NonceLength = 12;
		public const int TagLength = 16;
		public const string AuthenticationFailedMessage = "Authentication tag check failed.";
	}
}
