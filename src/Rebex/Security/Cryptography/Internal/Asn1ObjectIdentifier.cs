/*
 * Holds an ObjectIdentifier for the ICryptoCollectionItem decoder and writer. Decoding checks the
 * tag in InitializeDecoding, gathers the contents octets in a stream through DecodeContent, and
 * only at EndDecoding rewraps them as a primitive OBJECT IDENTIFIER element for
 * ObjectIdentifier.Parse. Encoding writes the identifier's own complete encoding unchanged.
 */
using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// An ASN.1 OBJECT IDENTIFIER element holding an <see cref="ObjectIdentifier"/>.
	/// </summary>
	internal class Asn1ObjectIdentifier : ICryptoCollectionItem
	{
		private ObjectIdentifier oid;
		private System.IO.MemoryStream content;

		public Asn1ObjectIdentifier()
		{
		}

		public Asn1ObjectIdentifier(ObjectIdentifier oid)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			this.oid = oid;
		}

		/// <summary>
		/// Gets the identifier, or null before one has been set or decoded.
		/// </summary>
		public ObjectIdentifier Oid
		{
			get { return this.oid; }
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			Asn1Helper.CheckExpectedTag(Asn1Tag.ObjectIdentifier, expectedTag, isCriticalTag);
			// Clearing oid first means Oid stays null if the contents later fail to parse.
			this.oid = null;
			this.content = new System.IO.MemoryStream();
		}

		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return null;
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
			this.content.Write(buffer, offset, length);
		}

		/// <summary>
		/// Parses the collected contents as a complete OBJECT IDENTIFIER element.
		/// </summary>
		void ICryptoCollectionItem.EndDecoding()
		{
			byte[] data = this.content.ToArray();
			global::Asn1Internal.Asn1Writer element = new global::Asn1Internal.Asn1Writer();
			// Parse takes a complete element, so the gathered contents get their tag and length
			// back; contents split over several DecodeContent calls are joined first.
			element.WritePrimitive(Rebex.Internal.Asn1Tag.ObjectIdentifier, data, 0, data.Length);
			try
			{
				this.oid = ObjectIdentifier.Parse(element.ToArray());
			}
			catch (FormatException ex)
			{
				throw new CryptographicException("Invalid ASN.1 OBJECT IDENTIFIER.", ex);
			}
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			if (this.oid == null)
				throw new CryptographicException("The OBJECT IDENTIFIER has no value.");

			byte[] encoded = this.oid.ToArray();
			writer.Output.WriteRaw(encoded, 0, encoded.Length);
		}
	}
}
