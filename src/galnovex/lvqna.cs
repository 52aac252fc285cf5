/*
 * Holds an RSA public key as two wfcpp values, modulus then exponent, and converts it to and from
 * RSAParameters. When it is read through owhmv, the header is checked against impwc.nrdnv,
 * children at index 0 and 1 become the modulus and exponent, and bcyuv rejects the key if no
 * exponent child was reached. bbgut writes both values in the same order.
 */
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

#pragma warning disable 1591 // missing XML comment for publicly visible type or member
#pragma warning disable 618 // type or member is obsolete
#pragma warning disable 612 // type or member is obsolete
#pragma warning disable 649 // variable is never assigned
#pragma warning disable 219 // variable is assigned but its value is never used
#pragma warning disable 169 // field is never used

namespace galnovex
{
	internal class lvqna : owhmv
	{

		public lvqna()
		{
		}

		public lvqna(RSAParameters parameters)
		{

			modulus = new wfcpp(parameters.Modulus, false);
			exponent = new wfcpp(parameters.Exponent, false);
		}

		public RSAParameters dsxxc()
		{


			// Only Modulus and Exponent are filled, so every other field of the returned
			// RSAParameters stays null.
			return new RSAParameters { Modulus = wfcpp.tsgef(modulus.ptqmn), Exponent = wfcpp.tsgef(exponent.ptqmn) };
		}

		void owhmv.mukxj(impwc tag, bool isConstructed, int length)
		{


			kpdfr.jrjjg(impwc.nrdnv, tag, isConstructed);
		}

		owhmv owhmv.tbfyx(impwc tag, bool isConstructed, int index)
		{

			switch (index)
			{
				case 0:
					return this.modulus;
				case 1:
					// Reaching index 1 is what marks the key as complete, so input holding only a
					// modulus fails in bcyuv.
					this.exponentRead = true;
					return this.exponent;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{

			if (!exponentRead)
			{
				throw new CryptographicException("Invalid RsaPublicKey.");
			}
		}

		public void bbgut(gqxtn writer)
		{
			writer.mbjqr(new owhmv[] {modulus, exponent});
		}

		private bool exponentRead;
		private readonly wfcpp modulus = new wfcpp();
		private readonly wfcpp exponent = new wfcpp();
	}
}
