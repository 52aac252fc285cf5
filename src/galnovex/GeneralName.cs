/*
 * Lets the inherited general name take part in IAsn1 decoding and encoding by forwarding each
 * IAsn1 call to the matching decoding or encoding method of the base item. Nested items that the
 * base creates while decoding are wrapped in ItemAdapter, which forwards the same way, so the
 * decoder can walk the whole tree.
 */
using Rebex.Security.Cryptography.Internal;

namespace galnovex
{
	/// <summary>
	/// A <see cref="Rebex.Security.Cryptography.Internal.GeneralName"/> that also takes part in
	/// <see cref="IAsn1"/> decoding and encoding, as the OCSP structures use it.
	/// </summary>
	internal class GeneralName : Rebex.Security.Cryptography.Internal.GeneralName, IAsn1
	{
		public GeneralName()
		{
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			// The nesting mode is passed on as the Asn1Tag with the same numeric value.
			InitializeDecoding((Asn1Tag)(int)mode, isProtected, tagNumber);
		}

		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			// A null from CreateDecodingItem stays null after wrapping.
			return ItemAdapter.Wrap(CreateDecodingItem((Asn1Tag)(int)mode, isProtected, tagNumber));
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length)
		{
			DecodeContent(data, index, length);
		}

		void IAsn1.ComposeOut()
		{
			EndDecoding();
		}

		void IAsn1.Explode(Asn1Tamer target)
		{
			((ICryptoCollectionItem)this).Encode(new Rebex.Security.Cryptography.Internal.Asn1Writer(target.Writer));
		}

		/// <summary>
		/// Lets the <see cref="IAsn1"/> decoder drive the nested items of the inner name.
		/// </summary>
		private sealed class ItemAdapter : IAsn1
		{
			private readonly ICryptoCollectionItem item;

			private ItemAdapter(ICryptoCollectionItem item)
			{
				this.item = item;
			}

			public static IAsn1 Wrap(ICryptoCollectionItem item)
			{
				if (item == null)
					return null;

				// An item that already implements IAsn1 is returned as is, so only the other items
				// get an adapter and adapters never wrap adapters.
				return item as IAsn1 ?? new ItemAdapter(item);
			}

			void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				this.item.InitializeDecoding((Asn1Tag)(int)mode, isProtected, tagNumber);
			}

			IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				return Wrap(this.item.CreateDecodingItem((Asn1Tag)(int)mode, isProtected, tagNumber));
			}

			void IAsn1.OnDecoded(byte[] data, int index, int length)
			{
				this.item.DecodeContent(data, index, length);
			}

			void IAsn1.ComposeOut()
			{
				this.item.EndDecoding();
			}

			void IAsn1.Explode(Asn1Tamer target)
			{
				// Encoding writes through an Asn1Writer over the target's writer.
				this.item.Encode(new Rebex.Security.Cryptography.Internal.Asn1Writer(target.Writer));
			}
		}
	}
}
