/*
 * Groups the standard extended key usage object identifiers as string constants, for comparing
 * with OID values. The private constructor stops any instance from being created.
 */
namespace Rebex.Security.Cryptography.Pkcs {
	#region Imports


	#endregion

	internal sealed class ExtendedUsageOids {

		public const string AnyPurpose = "2.5.29.37.0";

		public const string ServerAuthentication = "1.3.6.1.5.5.7.3.1";

		public const string ClientAuthentication = "1.3.6.1.5.5.7.3.2";

		public const string CodeSigning = "1.3.6.1.5.5.7.3.3";

		public const string EmailProtection = "1.3.6.1.5.5.7.3.4";

		public const string TimeStamping = "1.3.6.1.5.5.7.3.8";

		public const string OcspSigning = "1.3.6.1.5.5.7.3.9";

		private ExtendedUsageOids() {

		}
	}
}
