/*
 * Holds secure e-mail capabilities as an ASN.1 SEQUENCE collection. During decoding, each element
 * gets a fresh SecureMimeCapability appended to the list before its content is filled in. Callers
 * look items up by index or by OID string.
 */
#nullable enable
using System;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Internal;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class SecureMimeCapabilityCollection : CryptographicCollection<SecureMimeCapability>, ICryptoCollectionItem
	{
		internal SecureMimeCapabilityCollection()
			: base(Asn1Tag.Sequence)
		{
		}

		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			// Every element met while decoding is appended at once and returned, so the decoder
			// fills it in place and list order follows the encoded order; the tag arguments are
			// not checked here.
			var item = new SecureMimeCapability();
			InnerList.Add(item);

			return item;
		}

		/// <summary>
		/// Gets or sets a <see cref="SecureMimeCapability"/> in this collection by its index.
		/// </summary>
		public new SecureMimeCapability this[int index]
		{
			get => base[index];
			set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				base[index] = value;
			}
		}

		/// <summary>
		/// Gets the capability in this collection with the specified OID.
		/// </summary>
		public SecureMimeCapability? this[string oid]
		{
			get
			{
				if (oid == null)
					throw new ArgumentNullException(nameof(oid));

				// A linear scan returns the first capability whose OID value matches exactly, or
				// null when none does.
				foreach (var capability in this)
				{
					if (capability.Oid.Value == oid)
						return capability;
				}

				return null;
			}
		}
	}
}
