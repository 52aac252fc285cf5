/*
 * Shared checks for the RSA blob layouts.
 */
using System.Security.Cryptography;

namespace galnovex
{
	internal static class guafd
	{
		/// <summary>
		/// A public blob needs the modulus and the exponent.
		/// </summary>
		public static void nussa(ref RSAParameters parameters)
		{
			if (parameters.Modulus == null || parameters.Exponent == null)
			{
				throw new CryptographicException("Invalid rsa parameters.");
			}
		}
	}
}
