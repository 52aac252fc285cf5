/*
 * The AEAD parameters of a record protector: cipher block size (kiaqs) and tag size (fsabl),
 * both in bytes.
 */
namespace galnovex
{
	internal struct nruyv
	{
		private readonly hfpud blockSize;

		private readonly jwnpb tagSize;

		public hfpud kiaqs => blockSize;

		public jwnpb fsabl => tagSize;

		public nruyv(hfpud blockSize, jwnpb tagSize)
		{
			this.blockSize = blockSize;
			this.tagSize = tagSize;
		}
	}
}
