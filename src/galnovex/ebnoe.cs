/*
 * The change_cipher_spec payload: the single byte 1, sent as a ChangeCipherSpec record.
 */
namespace galnovex
{
	internal class ebnoe
	{
		public byte Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		public twqcv<byte> niymg
		{
			get
			{
				return this.data;
			}
		}

		public ebnoe()
		{
			this.Type = 1;
			// niymg is built once from Type here, so setting Type later leaves niymg unchanged.
			this.data = new byte[]
			{
				this.Type
			};
		}

		public const int Value = 1;

		[twiit]
		private twqcv<byte> data;

		private byte type;

		public static readonly ebnoe tkvcr = new ebnoe();
	}
}
