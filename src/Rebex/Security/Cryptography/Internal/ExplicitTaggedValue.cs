using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// An explicitly tagged item: a constructed context-specific tag whose only content is the
	/// complete encoding of the wrapped item.
	/// </summary>
	internal class ExplicitTaggedValue : ICryptoCollectionItem
	{
		private readonly ICryptoCollectionItem value;
		private readonly int tagNumber;
		private bool received;

		public ExplicitTaggedValue(ICryptoCollectionItem value, int tagNumber)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			if (tagNumber < 0)
				throw new ArgumentOutOfRangeException("tagNumber");

			this.value = value;
			this.tagNumber = tagNumber;
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			if (expectedTag != Asn1Tag.ContextSpecific || !isCriticalTag)
				throw new CryptographicException("Expected an explicitly tagged ASN.1 element.");

			this.received = false;
		}

		/// <summary>
		/// The single nested element goes to the wrapped item; a second one is an error.
		/// </summary>
		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			if (this.received)
				throw new CryptographicException("An explicitly tagged ASN.1 element holds more than one element.");

			this.received = true;
			return this.value;
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			if (!this.received)
				throw new CryptographicException("An explicitly tagged ASN.1 element is empty.");
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			writer.WriteExplicit(this.tagNumber, this.value);
		}
	}
}
