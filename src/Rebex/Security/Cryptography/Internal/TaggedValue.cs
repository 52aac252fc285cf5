using System;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// An implicitly tagged item: the wrapped item is encoded with its own tag replaced by a
	/// context-specific tag, and decoded as if it carried its own (universal) tag.
	/// </summary>
	internal class TaggedValue : ICryptoCollectionItem
	{
		private readonly ICryptoCollectionItem value;
		private readonly int tagNumber;
		private readonly Asn1Tag tag;

		/// <summary>
		/// Wraps an item whose own tag is tag under the context-specific tag number tagNumber.
		/// </summary>
		public TaggedValue(ICryptoCollectionItem value, int tagNumber, Asn1Tag tag)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			if (tagNumber < 0)
				throw new ArgumentOutOfRangeException("tagNumber");

			this.value = value;
			this.tagNumber = tagNumber;
			this.tag = tag;
		}

		/// <summary>
		/// A context-specific element is handed on with the item's own tag; any other tag is
		/// handed on unchanged, so the item's own check decides.
		/// </summary>
		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			this.value.InitializeDecoding(expectedTag == Asn1Tag.ContextSpecific ? this.tag : expectedTag, isCriticalTag, tagValue);
		}

		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return this.value.CreateDecodingItem(expectedTag, isCriticalTag, tagValue);
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
			this.value.DecodeContent(buffer, offset, length);
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			this.value.EndDecoding();
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			writer.WriteImplicit(this.tagNumber, this.value);
		}
	}
}
