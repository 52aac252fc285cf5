using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// The ARCFOUR stream cipher as a SymmetricAlgorithm: keys of 40 to 2048 bits, one-byte
	/// blocks and no IV.
	/// </summary>
	internal abstract class ArcFour : SymmetricAlgorithm
	{
		protected ArcFour()
		{
			LegalBlockSizesValue = new KeySizes[] { new KeySizes(8, 8, 0) };
			LegalKeySizesValue = new KeySizes[] { new KeySizes(40, 2048, 8) };
			BlockSizeValue = 8;
			FeedbackSizeValue = 8;
			KeySizeValue = 128;
		}

		public override void GenerateKey()
		{
			KeyValue = RandomNumberGenerator.GetBytes(KeySizeValue / 8);
		}

		/// <summary>
		/// The cipher takes no IV; a one-byte zero value fills the slot.
		/// </summary>
		public override void GenerateIV()
		{
			IVValue = new byte[1];
		}
	}
}
