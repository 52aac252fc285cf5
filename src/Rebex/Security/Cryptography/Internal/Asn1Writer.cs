using System;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Writes <see cref="ICryptoCollectionItem"/> objects as DER into an Asn1Internal writer.
	/// </summary>
	internal class Asn1Writer
	{
		private readonly global::Asn1Internal.Asn1Writer output;

		public Asn1Writer(global::Asn1Internal.Asn1Writer output)
		{
			if (output == null)
				throw new ArgumentNullException("output");

			this.output = output;
		}

		/// <summary>
		/// Gets the writer that receives the encoding.
		/// </summary>
		internal global::Asn1Internal.Asn1Writer Output
		{
			get { return this.output; }
		}

		/// <summary>
		/// Returns the DER encoding of an item.
		/// </summary>
		public static byte[] Encode(ICryptoCollectionItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			Asn1Writer writer = new Asn1Writer(new global::Asn1Internal.Asn1Writer());
			item.Encode(writer);
			return writer.output.ToArray();
		}

		/// <summary>
		/// Writes a SEQUENCE holding the given items in order. Null items are left out.
		/// </summary>
		public void WriteSequence(ICryptoCollectionItem[] items)
		{
			WriteConstructed(Asn1Tag.Sequence, items);
		}

		/// <summary>
		/// Writes a constructed element with a universal tag holding the given items in order.
		/// Null items are left out.
		/// </summary>
		public void WriteConstructed(Asn1Tag tag, ICryptoCollectionItem[] items)
		{
			if (items == null)
				throw new ArgumentNullException("items");
			if ((int)tag < 0)
				throw new ArgumentException("Not a universal ASN.1 tag: " + tag + ".", "tag");

			Asn1Writer inner = new Asn1Writer(new global::Asn1Internal.Asn1Writer());
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] != null)
					items[i].Encode(inner);
			}

			this.output.WriteElement(global::Asn1Internal.Asn1Writer.GetIdentifier((Rebex.Internal.Asn1Tag)(int)tag, true, (int)tag), inner.output.ToArray());
		}

		/// <summary>
		/// Writes an explicitly tagged item: a constructed context-specific tag wrapping the
		/// complete encoding of the item.
		/// </summary>
		public void WriteExplicit(int tagNumber, ICryptoCollectionItem item)
		{
			this.output.WriteElement(global::Asn1Internal.Asn1Writer.GetIdentifier(Rebex.Internal.Asn1Tag.ContextSpecific, true, tagNumber), Encode(item));
		}

		/// <summary>
		/// Writes an implicitly tagged item: its encoding with the identifier replaced by the
		/// context-specific tag, keeping the constructed bit.
		/// </summary>
		public void WriteImplicit(int tagNumber, ICryptoCollectionItem item)
		{
			byte[] encoded = global::Asn1Internal.Asn1Writer.ReplaceTag(Encode(item), Rebex.Internal.Asn1Tag.ContextSpecific, tagNumber);
			this.output.WriteRaw(encoded, 0, encoded.Length);
		}
	}
}
