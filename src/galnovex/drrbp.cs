/*
 * Authentication tag of a protected record: the first tag-size bytes of the given view.
 */
namespace galnovex
{
	internal struct drrbp
	{
		private readonly twqcv<byte> data;

		/// <summary>
		/// Throws when the view holds fewer bytes than the tag size.
		/// </summary>
		public drrbp(twqcv<byte> data, hfpud size)
		{
			this.data = data.Slice(0, (int)size);
		}

		public static explicit operator twqcv<byte>(drrbp value)
		{
			return value.data;
		}
	}
}
