using System;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Receives an element nobody needs: it accepts any tag, skips all nested elements and
	/// contents, and cannot be encoded.
	/// </summary>
	internal sealed class IgnoredItem : ICryptoCollectionItem
	{
		/// <summary>
		/// The one instance; it holds no state.
		/// </summary>
		public static readonly IgnoredItem Instance = new IgnoredItem();

		private IgnoredItem()
		{
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
		}

		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return null;
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
		}

		void ICryptoCollectionItem.EndDecoding()
		{
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			throw new InvalidOperationException("An ignored ASN.1 element cannot be encoded.");
		}
	}
}
