/*
 * A transcript hash value: the digest bytes of a prtjh, read through qfpzs or a cast.
 */
namespace galnovex
{
	internal struct adims
	{
		private twqcv<byte> digest;

		public adims(twqcv<byte> digest)
		{
			this.digest = digest;
		}

		public twqcv<byte> qfpzs
		{
			get
			{
				return digest;
			}
		}

		public static explicit operator twqcv<byte>(adims @this)
		{
			return @this.digest;
		}
	}
}
