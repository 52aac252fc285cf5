using System;
using System.IO;
using Rebex.Internal;

namespace galnovex
{
	/// <summary>
	/// Decodes BER or DER data into <see cref="IAsn1"/> objects with the Asn1Internal decoder. As
	/// a writable stream it collects the bytes written to it and decodes them into its target
	/// when it is disposed.
	/// </summary>
	internal class Asn1Decoder : Stream
	{
		private readonly IAsn1 target;
		private MemoryStream buffer;

		public Asn1Decoder(IAsn1 target)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			this.target = target;
			this.buffer = new MemoryStream();
		}

		/// <summary>
		/// Checks that an element's tag and form match the expected tag, as
		/// Asn1Internal.Asn1Decoder.CheckTag does.
		/// </summary>
		/// <exception cref="System.Security.Cryptography.CryptographicException">The tag does not match.</exception>
		public static void Accept(Asn1NestingMode expected, Asn1NestingMode mode, bool isProtected)
		{
			global::Asn1Internal.Asn1Decoder.CheckTag((Asn1Tag)(int)expected, (Asn1Tag)(int)mode, isProtected);
		}

		/// <summary>
		/// Decodes a buffer that holds exactly one element into the given object.
		/// </summary>
		public static void Decode(IAsn1 target, byte[] data)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			global::Asn1Internal.Asn1Decoder.Decode(new Asn1ObjectAdapter(target), data);
		}

		public override bool CanRead
		{
			get { return false; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return this.buffer != null; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (this.buffer == null)
				throw new ObjectDisposedException(GetType().Name);

			this.buffer.Write(buffer, offset, count);
		}

		public override void Flush()
		{
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Decodes everything written so far into the target, once.
		/// </summary>
		/// <exception cref="System.Security.Cryptography.CryptographicException">The data is not one well-formed element.</exception>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && this.buffer != null)
				{
					byte[] data = this.buffer.ToArray();
					this.buffer = null;
					Decode(this.target, data);
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
