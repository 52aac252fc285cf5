using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Rebex.Internal;

namespace Asn1Internal
{
	/// <summary>
	/// Captures any ASN.1 element without interpreting it, keeping its tag, form, contents and
	/// nested elements, so that it can be written back.
	/// </summary>
	internal class Asn1Any : IAsn1Object
	{
		private Asn1Tag tag;
		private bool constructed;
		private int tagNumber;
		private byte[] content;
		private int contentLength;
		private readonly List<Asn1Any> children = new List<Asn1Any>();
		private bool finished;

		public Asn1Any()
		{
		}

		/// <summary>
		/// Creates a receiver for an element that a parent got through GetChild with the given
		/// index, so that the tag number of a context-specific, application or private element
		/// is kept.
		/// </summary>
		internal Asn1Any(int index)
		{
			if (index >= Asn1Decoder.ContextSpecificIndex)
				this.tagNumber = index & 0xFFFF;
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			this.tag = tag;
			this.constructed = constructed;
			if ((int)tag >= 0)
				this.tagNumber = (int)tag;
			else if (index >= Asn1Decoder.ContextSpecificIndex)
				this.tagNumber = index & 0xFFFF;
			this.content = new byte[0];
			this.contentLength = 0;
			this.children.Clear();
			this.finished = false;
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			Asn1Any child = new Asn1Any(index);
			this.children.Add(child);
			return child;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			if (this.contentLength + count > this.content.Length)
				Array.Resize(ref this.content, this.contentLength + count);

			Buffer.BlockCopy(buffer, offset, this.content, this.contentLength, count);
			this.contentLength += count;
		}

		void IAsn1Object.Finish()
		{
			this.finished = true;
		}

		public void Encode(Asn1Writer writer)
		{
			if (!this.finished)
				throw new CryptographicException("The ASN.1 element has not been decoded.");

			byte[] data;
			if (this.constructed)
			{
				Asn1Writer inner = new Asn1Writer();
				for (int i = 0; i < this.children.Count; i++)
					this.children[i].Encode(inner);
				data = inner.ToArray();
			}
			else
			{
				data = new byte[this.contentLength];
				Buffer.BlockCopy(this.content, 0, data, 0, this.contentLength);
			}

			writer.WriteElement(GetIdentifier(), data);
		}

		/// <summary>
		/// Builds the identifier octets from the tag class, the form and the tag number.
		/// </summary>
		private byte[] GetIdentifier()
		{
			return Asn1Writer.GetIdentifier(this.tag, this.constructed, this.tagNumber);
		}
	}
}
