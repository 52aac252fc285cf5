/*
 * Holds a message of type nafnd: a signature scheme and the signature bytes. Both are validated in
 * the constructor and exposed through accessors that first call oioqv.
 */
namespace galnovex
{
	internal class wckqj : ekxze
	{
		public wckqj(dqgwr header, jhjqd signatureScheme, twqcv<byte> signature) : base(header)
		{
			// The checks run before any field is set, in order: the header type, then the
			// signature's uvgli, then ryxku.ikaoc on the scheme.
			if (header != null && header.zatrk != zutnx.nafnd)
			{
				throw new System.ArgumentException("header");
			}
			if (signature.uvgli)
			{
				throw new System.ArgumentException("signature");
			}
			ryxku.ikaoc(signatureScheme);
			this.signatureScheme = signatureScheme;
			this.signature = signature;
		}

		public wckqj(jhjqd signatureScheme, twqcv<byte> signature) : this(null, signatureScheme, signature)
		{
		}

		public jhjqd mmflm
		{
			get
			{
				this.oioqv();
				return this.signatureScheme;
			}
		}

		public twqcv<byte> xsxtp
		{
			get
			{
				this.oioqv();
				return this.signature;
			}
		}

		public override string pjhaq()
		{
			return "CertificateVerify";
		}

		public override string ToString()
		{
			return cwzrh.pykcw(this, new uphue()).ToString();
		}

		protected override int adymo()
		{
			// 4 bytes plus the signature, so a 64-byte signature gives 68.
			return 4 + this.xsxtp.Length;
		}

		protected override zutnx GetMessageType()
		{
			return zutnx.nafnd;
		}

		protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof visitor)
		{
			return visitor.qiurh(this);
		}

		private readonly jhjqd signatureScheme;

		[twiit]
		private twqcv<byte> signature;

		public const string uriob = "CertificateVerify";
	}
}
