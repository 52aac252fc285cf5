/*
 * The fields of the signed body of a signed public key and challenge (SPKAC): the public key
 * (SubjectPublicKeyInfo) at position 0 and the challenge string at position 1. Both are required.
 */
using System.Security.Cryptography;
using galnovex;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class ParsedPublicKeyAndChallenge : owhmv
	{
		private PublicKeyInfo key;

		private StringValue challenge;

		/// <summary>
		/// Gets the public key.
		/// </summary>
		public PublicKeyInfo Key
		{
			get { return key; }
		}

		/// <summary>
		/// Gets the challenge.
		/// </summary>
		public string Challenge
		{
			get { return challenge.Text; }
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			switch (index)
			{
				case 0:
					key = new PublicKeyInfo();
					return key;
				case 1:
					challenge = new StringValue();
					return challenge;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (key == null)
				throw new CryptographicException("Public key not found in SPKAC.");
			if (challenge == null)
				throw new CryptographicException("Challenge not found in SPKAC.");
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.mbjqr(new owhmv[] { key, challenge });
		}
	}
}
