/*
 * Serializes an RSA public key from a PublicKeyInfo into a little-endian key blob; reading a blob
 * back is not supported and throws. wcuao takes the RSA parameters from the key and passes them to
 * WriteKeyBlob, which writes a fixed header and then the exponent and the modulus.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class aonuj : qukkg
	{
		public PublicKeyInfo szmed(byte[] keyBlob)
		{
			throw new NotSupportedException();
		}

		public byte[] wcuao(PublicKeyInfo publicKeyInfo)
		{
			if (publicKeyInfo == null)
			{
				throw new ArgumentNullException("publicKeyInfo");
			}
			RSAParameters parameters = publicKeyInfo.GetRSAParameters();
			return WriteKeyBlob(ref parameters);
		}

		private byte[] WriteKeyBlob(ref RSAParameters parameters)
		{
			guafd.nussa(ref parameters);
			ddacc writer = new ddacc(new byte[Marshal.SizeOf<zvfuj.zdnjw>() + parameters.Modulus.Length]);
			writer.knwvg(6);
			writer.knwvg(2);
			writer.xwjnv(0);
			writer.yuyrn(41984);
			writer.yuyrn(826364754);
			// The bit length comes from the modulus byte count; for example, a 256-byte modulus
			// gives 2048.
			int bitLength = parameters.Modulus.Length * 8;
			writer.yuyrn((uint)bitLength);
			// The exponent is right-aligned into four bytes, so it must be at most four bytes
			// long. For example, {01 00 01} becomes {00 01 00 01}, and reversing it gives the
			// little-endian form.
			byte[] exponent = new byte[4];
			Array.Copy(parameters.Exponent, 0, exponent, exponent.Length - parameters.Exponent.Length, parameters.Exponent.Length);
			Array.Reverse(exponent, 0, exponent.Length);
			writer.cbysd(exponent);
			byte[] modulus = aqjgp.ndhbm(parameters.Modulus, 0, parameters.Modulus.Length);
			// The modulus is reversed for the same reason, so both values are stored least
			// significant byte first.
			Array.Reverse(modulus, 0, modulus.Length);
			writer.cbysd(modulus);
			return writer.yaxan();
		}
	}
}
