using System;
using System.Collections;
using Asn1Internal;
using Rebex.Internal;

namespace Rebex.Asn1
{
	/// <summary>
	/// Writes DER for objects of the collection layer into an <see cref="Asn1Writer"/>.
	/// </summary>
	internal class DerWriter
	{
		private readonly Asn1Writer writer;

		public DerWriter(Asn1Writer writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			this.writer = writer;
		}

		/// <summary>
		/// Writes a constructed element with the given universal tag whose contents are the
		/// encodings of the items in list order. Each item is an <see cref="Asn1CryptoMethods"/>,
		/// a galnovex.IAsn1, an ICryptoCollectionItem or an <see cref="IAsn1Object"/>; null items
		/// are left out.
		/// </summary>
		public void WriteRawChildren(Asn1Element tag, IList items)
		{
			if (items == null)
				throw new ArgumentNullException("items");

			Asn1Writer inner = new Asn1Writer();
			DerWriter innerDer = new DerWriter(inner);
			foreach (object item in items)
			{
				if (item == null)
					continue;

				Asn1CryptoMethods methods = item as Asn1CryptoMethods;
				if (methods != null)
				{
					methods.DerWrite(innerDer);
					continue;
				}

				galnovex.IAsn1 item1 = item as galnovex.IAsn1;
				if (item1 != null)
				{
					item1.Explode(new galnovex.Asn1Tamer(inner));
					continue;
				}

				Rebex.Security.Cryptography.Internal.ICryptoCollectionItem item2 = item as Rebex.Security.Cryptography.Internal.ICryptoCollectionItem;
				if (item2 != null)
				{
					item2.Encode(new Rebex.Security.Cryptography.Internal.Asn1Writer(inner));
					continue;
				}

				IAsn1Object asn1 = item as IAsn1Object;
				if (asn1 == null)
					throw new ArgumentException("Item of type " + item.GetType().Name + " cannot be written as ASN.1.", "items");

				asn1.Encode(inner);
			}

			int number = (int)tag.Tag;
			if (number < 0 || number >= 0x1F)
				throw new ArgumentException("Not a universal ASN.1 tag: " + tag + ".", "tag");

			this.writer.WriteElement(new byte[] { (byte)(number | 0x20) }, inner.ToArray());
		}
	}
}
