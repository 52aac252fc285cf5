/*
 * A message of type mpvzw that holds a request context and an extension set. It implements vtijz
 * itself by forwarding each member to the wrapped set after calling oioqv, so it can serve as the
 * extensions owner that mhjfo.ltjvf needs. Disposal releases the wrapped set at most once.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace galnovex
{
	internal class xnlnt : ekxze, vtijz, IDisposable
	{
		public xnlnt(dqgwr header, twqcv<byte> certificateRequestContext, vtijz extensions) : base(header)
		{
			// extensions must be non-null. header may be null, as in the two-argument form, or
			// must have type mpvzw.
			if (extensions == null)
			{
				throw new ArgumentNullException("extensions");
			}
			if (header != null && header.zatrk != zutnx.mpvzw)
			{
				throw new ArgumentException("header");
			}
			this.certificateRequestContext = certificateRequestContext;
			this.extensions = extensions;
		}

		public xnlnt(twqcv<byte> certificateRequestContext, vtijz extensions) : this(null, certificateRequestContext, extensions)
		{
		}

		public twqcv<byte> eublr
		{
			get
			{
				this.oioqv();
				return this.certificateRequestContext;
			}
		}

		public IEnumerable<qiird> zuafg
		{
			get
			{
				this.oioqv();
				return this.extensions.zuafg;
			}
		}

		public rhmoy<qiird> LastExtension
		{
			get
			{
				this.oioqv();
				return this.extensions.LastExtension;
			}
		}

		public int guakl
		{
			get
			{
				this.oioqv();
				return this.extensions.guakl;
			}
		}

		public rhmoy<qiird> FirstOccurrence(gnrok extensionType)
		{
			this.oioqv();
			return this.extensions.FirstOccurrence(extensionType);
		}

		public int dlpze()
		{
			this.oioqv();
			return this.extensions.dlpze();
		}

		public bool ValidOccurrence(gnrok extensionType)
		{
			this.oioqv();
			return this.extensions.ValidOccurrence(extensionType);
		}

		public void ncjhb(qiird extension)
		{
			this.oioqv();
			this.extensions.ncjhb(extension);
		}

		public void ResetExtensionsAndRecreate()
		{
			this.oioqv();
			this.extensions.ResetExtensionsAndRecreate();
		}

		public bool nhqkl()
		{
			this.oioqv();
			// True when the context's uvgli is false.
			return !this.certificateRequestContext.uvgli;
		}

		public override string pjhaq()
		{
			this.oioqv();
			return "CertificateRequest";
		}

		public override string ToString()
		{
			this.oioqv();
			return cwzrh.jilaj(this, new uphue()).ToString();
		}

		protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof visitor)
		{
			return visitor.rrals(this);
		}

		protected override int adymo()
		{
			// The size is 1 byte for the context length, then the context, then 2 bytes for the
			// extension block length, then dlpze. For example, an empty context with 10 extension
			// bytes gives 13.
			return 1 + this.eublr.Length + 2 + this.dlpze();
		}

		protected override zutnx GetMessageType()
		{
			return zutnx.mpvzw;
		}

		protected override void pbyhi(bool disposing)
		{
			if (disposing)
			{
				vtijz currentExtensions = this.extensions;
				// The field is only ever replaced by null, so CompareExchange returns non-null
				// only for the caller that swaps it out. As a result, repeated or concurrent
				// disposal disposes the set once.
				if (currentExtensions != null && Interlocked.CompareExchange<vtijz>(ref this.extensions, null, currentExtensions) != null)
				{
					currentExtensions.Dispose();
				}
			}
			base.pbyhi(disposing);
		}

		public const string dbqkl = "CertificateRequest";

		[twiit]
		private twqcv<byte> certificateRequestContext;

		private vtijz extensions;
	}
}
