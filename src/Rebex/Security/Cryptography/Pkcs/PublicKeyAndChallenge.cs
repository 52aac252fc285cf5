/*
 * The signed body of a signed public key and challenge (SPKAC), kept as its encoding so that the
 * signature can be checked over the exact bytes that were read.
 */
using galnovex;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class PublicKeyAndChallenge : hpylg
	{
		/// <summary>
		/// Gets the encoding of the body: tag, length and contents.
		/// </summary>
		public byte[] Encoded
		{
			get { return qkwyu; }
		}

		public override void mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
			base.mukxj(type, constructed, index);
		}
	}
}
