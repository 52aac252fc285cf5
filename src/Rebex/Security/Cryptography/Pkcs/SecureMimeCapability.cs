/*
 * One secure e-mail capability, SMIMECapability (RFC 8551, 2.5.2): the capability OID and its
 * optional parameters, kept uninterpreted. The decoder fills the OID from the first element and the
 * parameters from the second; writing emits them again as a SEQUENCE.
 */
#nullable enable
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Internal;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class SecureMimeCapability : ICryptoCollectionItem
	{
		private Asn1ObjectIdentifier? _oid;

		private Asn1Blob? _parameters;

		internal SecureMimeCapability()
		{
		}

		/// <summary>
		/// Gets the capability OID.
		/// </summary>
		public ObjectIdentifier Oid
		{
			get
			{
				if (_oid == null)
					throw new CryptographicException("The capability has no OID.");

				return _oid.Oid;
			}
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			Asn1Helper.CheckExpectedTag(Asn1Tag.Sequence, expectedTag, isCriticalTag);
			_oid = null;
			_parameters = null;
		}

		ICryptoCollectionItem? ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			switch (tagValue)
			{
				case 0:
					_oid = new Asn1ObjectIdentifier();
					return _oid;
				case 1:
					_parameters = new Asn1Blob();
					return _parameters;
				default:
					return null;
			}
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			if (_oid == null)
				throw new CryptographicException("The capability OID is missing.");
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			writer.WriteSequence(_parameters == null
				? new ICryptoCollectionItem[] { _oid! }
				: new ICryptoCollectionItem[] { _oid!, _parameters });
		}
	}
}
