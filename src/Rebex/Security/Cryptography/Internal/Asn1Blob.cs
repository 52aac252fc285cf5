using System;
using System.Security.Cryptography;
using Asn1Internal;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Keeps any one element uninterpreted, as its complete encoding.
	/// </summary>
	internal class Asn1Blob : ICryptoCollectionItem
	{
		private byte[] data;
		private Asn1Any element;

		public Asn1Blob()
		{
		}

		/// <summary>
		/// Creates the element from its complete encoding.
		/// </summary>
		public Asn1Blob(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			this.data = data;
		}

		/// <summary>
		/// Gets the complete encoding of the element: identifier, length and contents.
		/// </summary>
		public byte[] Data
		{
			get { return this.data; }
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			Start(expectedTag, isCriticalTag, tagValue);
		}

		/// <summary>
		/// When decoding starts without InitializeDecoding, as for an alternative of a CHOICE
		/// nobody knows, the element is kept as a context-specific [0] whose form follows from
		/// the first call.
		/// </summary>
		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			if (this.element == null)
				Start(Asn1Tag.ContextSpecific, true, global::Asn1Internal.Asn1Decoder.ContextSpecificIndex);

			Asn1Blob child = new Asn1Blob();
			child.element = (Asn1Any)((IAsn1Object)this.element).GetChild((Rebex.Internal.Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
			return child;
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
			if (this.element == null)
				Start(Asn1Tag.ContextSpecific, false, global::Asn1Internal.Asn1Decoder.ContextSpecificIndex);

			((IAsn1Object)this.element).AppendData(buffer, offset, length);
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			if (this.element == null)
				Start(Asn1Tag.ContextSpecific, false, global::Asn1Internal.Asn1Decoder.ContextSpecificIndex);

			((IAsn1Object)this.element).Finish();
			this.data = global::Asn1Internal.Asn1Writer.Encode(this.element);
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			if (this.data == null)
				throw new CryptographicException("The ASN.1 element has no value.");

			writer.Output.WriteRaw(this.data, 0, this.data.Length);
		}

		/// <summary>
		/// Starts keeping a new element; a nested blob already holds the Asn1Any its parent made.
		/// </summary>
		private void Start(Asn1Tag tag, bool constructed, int tagValue)
		{
			if (this.element == null)
				this.element = new Asn1Any();

			this.data = null;
			((IAsn1Object)this.element).Initialize((Rebex.Internal.Asn1Tag)(int)tag, constructed, tagValue);
		}
	}
}
