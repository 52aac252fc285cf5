/*
 * The result of reading handshake bytes: the message read (kjapi) or, while a message is still
 * incomplete, its header (iuwbv), together with the bytes left over after it (izraf).
 */
namespace galnovex
{
	internal readonly struct buvtq<T>
	{
		private readonly rhmoy<dqgwr> header;
		private readonly rhmoy<T> message;
		private readonly twqcv<byte> rest;

		/// <summary>
		/// A message whose header was read but whose body is not complete yet (or no header at
		/// all); rest holds the bytes from the header on.
		/// </summary>
		public buvtq(rhmoy<dqgwr> header, twqcv<byte> rest)
		{
			this.header = header;
			this.message = rhmoy<T>.tlfzp;
			this.rest = rest;
		}

		/// <summary>
		/// A complete message (or none), followed by rest.
		/// </summary>
		public buvtq(rhmoy<T> message, twqcv<byte> rest)
		{
			this.header = rhmoy<dqgwr>.tlfzp;
			this.message = message;
			this.rest = rest;
		}

		/// <summary>
		/// The header of a message still being read.
		/// </summary>
		public rhmoy<dqgwr> iuwbv
		{
			get { return header; }
		}

		/// <summary>
		/// The message read.
		/// </summary>
		public rhmoy<T> kjapi
		{
			get { return message; }
		}

		/// <summary>
		/// The bytes not consumed.
		/// </summary>
		public twqcv<byte> izraf
		{
			get { return rest; }
		}
	}
}
