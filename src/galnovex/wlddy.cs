/*
 * AES-GCM support: whether AES-GCM can be used here, and with which block and tag sizes (in bytes),
 * answered by System.Security.Cryptography.AesGcm.
 */
using System.Security.Cryptography;

namespace galnovex
{
	internal static class wlddy
	{
		public static bool qpyhf
		{
			get
			{
				return AesGcm.IsSupported;
			}
		}

		/// <summary>
		/// AES has a 16-byte block only; the tag size must be one AesGcm accepts.
		/// </summary>
		public static bool dtbjr(int blockSize, int tagSize)
		{
			if (blockSize != 16 || !AesGcm.IsSupported)
			{
				return false;
			}
			KeySizes sizes = AesGcm.TagByteSizes;
			if (tagSize < sizes.MinSize || tagSize > sizes.MaxSize)
			{
				return false;
			}
			return sizes.SkipSize == 0 ? tagSize == sizes.MinSize : (tagSize - sizes.MinSize) % sizes.SkipSize == 0;
		}
	}
}
