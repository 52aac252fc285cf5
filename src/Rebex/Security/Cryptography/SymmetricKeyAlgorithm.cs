using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// A symmetric key algorithm, built on System.Security.Cryptography.
	/// </summary>
	public class SymmetricKeyAlgorithm
	{
		/// <summary>
		/// Tells whether the given algorithm can be created on this platform.
		/// </summary>
		public static bool IsSupported(SymmetricKeyAlgorithmId algorithm)
		{
			try
			{
				switch (algorithm)
				{
					case SymmetricKeyAlgorithmId.AES:
						using (Aes.Create())
						{
							return true;
						}
					default:
						return false;
				}
			}
			catch (CryptographicException)
			{
				return false;
			}
			catch (PlatformNotSupportedException)
			{
				return false;
			}
		}
	}
}
