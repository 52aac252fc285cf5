using System;
using System.Security.Cryptography;
using Rebex.Internal;

namespace Asn1Internal
{
	/// <summary>
	/// An ASN.1 OCTET STRING. Decoding accepts both the primitive form and the constructed
	/// form of BER, whose segments are joined.
	/// </summary>
	internal class Asn1OctetString : IAsn1Object
	{
		private byte[] value;
		private int length;

		/// <summary>
		/// Counts the nested constructed segments being decoded, because GetChild hands out this
		/// object itself for each segment.
		/// </summary>
		private int depth;

		public Asn1OctetString()
		{
		}

		/// <summary>
		/// Creates an OCTET STRING with the given value, which is copied when copy is true and
		/// kept as it is otherwise.
		/// </summary>
		public Asn1OctetString(byte[] value, bool copy)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			this.value = copy ? (byte[])value.Clone() : value;
			this.length = value.Length;
		}

		/// <summary>
		/// Gets the octets of the string.
		/// </summary>
		public byte[] Value
		{
			get
			{
				if (this.value == null)
					return null;
				if (this.value.Length != this.length)
					Array.Resize(ref this.value, this.length);
				return this.value;
			}
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			if (this.depth == 0)
			{
				Asn1Decoder.CheckTag(Asn1Tag.OctetString, tag, constructed);
				this.value = new byte[0];
				this.length = 0;
			}
			else if (tag != Asn1Tag.OctetString)
			{
				throw new CryptographicException("Invalid segment in a constructed OCTET STRING.");
			}

			this.depth++;
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			return this;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			if (this.length + count > this.value.Length)
				Array.Resize(ref this.value, Math.Max(this.length + count, this.value.Length * 2));

			Buffer.BlockCopy(buffer, offset, this.value, this.length, count);
			this.length += count;
		}

		void IAsn1Object.Finish()
		{
			this.depth--;
		}

		public void Encode(Asn1Writer writer)
		{
			if (this.value == null)
				throw new CryptographicException("The OCTET STRING has no value.");

			writer.WritePrimitive(Asn1Tag.OctetString, this.value, 0, this.length);
		}
	}
}
