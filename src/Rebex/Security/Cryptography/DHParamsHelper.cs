using System;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Support facts for finite-field Diffie-Hellman parameters.
	/// </summary>
	internal static class DHParamsHelper
	{
		/// <summary>
		/// Gets whether Diffie-Hellman keys of some size can be used at all.
		/// </summary>
		public static bool IsAlgorithmSupported
		{
			get { return AsymmetricKeyAlgorithm.IsSupported(AsymmetricKeyAlgorithmId.DiffieHellman, null, 0); }
		}
	}
}
