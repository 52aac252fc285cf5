/*
 * Native CryptoAPI/NCrypt blob layouts: the legacy RSA public key blob header that the RSA public
 * key writer sizes its buffer by.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace galnovex
{
	[SecurityCritical]
	internal static class zvfuj
	{
		/// <summary>
		/// PUBLICKEYBLOB header for RSA: BLOBHEADER (type, version, reserved, key algorithm)
		/// followed by RSAPUBKEY (magic, bit length, public exponent), then the modulus.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct zdnjw
		{
			public byte BlobType;

			public byte Version;

			public short Reserved;

			public int KeyAlgorithm;

			public int Magic;

			public int BitLength;

			public int PublicExponent;
		}
	}
}
