/*
 * Represents a message of type mitwd that holds a request context and a list of rnyyq entries.
 * adymo gives its body size, and visitors reach it through lyric.
 */
namespace galnovex
{
	internal class jlsbz : ekxze
	{
		public jlsbz(dqgwr header, twqcv<byte> certificateRequestContext, twqcv<rnyyq> certificateList) : base(header)
		{
			// A null header is accepted, which is what the two-argument constructor passes. A
			// non-null header must carry type mitwd.
			if (header != null && header.zatrk != zutnx.mitwd)
			{
				throw new System.ArgumentException("header");
			}
			this.certificateRequestContext = certificateRequestContext;
			this.certificateList = certificateList;
		}

		public jlsbz(twqcv<byte> certificateRequestContext, twqcv<rnyyq> certificateList) : this(null, certificateRequestContext, certificateList)
		{
		}

		public twqcv<byte> ivutj
		{
			get
			{
				this.oioqv();
				return this.certificateRequestContext;
			}
		}

		public twqcv<rnyyq> easzp
		{
			get
			{
				this.oioqv();
				return this.certificateList;
			}
		}

		protected override int adymo()
		{
			// The size is 1 byte for the context length, then the context, then 3 bytes for the
			// list length, then taosk.kmgcj's list size. For example, an empty context with a
			// 100-byte list gives 104.
			return 1 + this.ivutj.Length + 3 + taosk.kmgcj(this.easzp);
		}

		protected override zutnx GetMessageType()
		{
			return zutnx.mitwd;
		}

		public override string pjhaq()
		{
			this.oioqv();
			return "Certificate";
		}

		protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof visitor)
		{
			return visitor.lyric(this);
		}

		public override string ToString()
		{
			return cwzrh.xrtpi(this, new uphue()).ToString();
		}

		[twiit]
		private twqcv<byte> certificateRequestContext;

		[twiit]
		private twqcv<rnyyq> certificateList;

		public const string xaezg = "Certificate";
	}
}
