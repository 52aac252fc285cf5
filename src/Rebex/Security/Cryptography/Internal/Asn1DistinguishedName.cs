using System;
using System.Security.Cryptography;
using Asn1Internal;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// ASN.1 object holding a <see cref="DistinguishedName"/>. It decodes either a Name SEQUENCE
	/// itself or an explicit tag (such as the directoryName of a GeneralName) whose only child is
	/// the Name, and encodes the Name as it stands.
	/// </summary>
	internal class Asn1DistinguishedName : IAsn1Object, galnovex.IAsn1, ICryptoCollectionItem
	{
		private DistinguishedName name;

		/// <summary>
		/// The element being decoded, recorded as a SEQUENCE whatever its outer tag.
		/// </summary>
		private Asn1Any element;

		/// <summary>
		/// The first child of the element; when it is a SEQUENCE, the element is only a wrapper
		/// and this child is the Name.
		/// </summary>
		private Asn1Any firstChild;
		private bool firstChildIsName;

		/// <summary>
		/// Creates an empty object for decoding.
		/// </summary>
		public Asn1DistinguishedName()
		{
		}

		/// <summary>
		/// Creates an object holding the given name.
		/// </summary>
		public Asn1DistinguishedName(DistinguishedName name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			this.name = name;
		}

		/// <summary>
		/// Gets the name, or null before it was set or decoded.
		/// </summary>
		public DistinguishedName Name
		{
			get { return this.name; }
		}

		void IAsn1Object.Initialize(Rebex.Internal.Asn1Tag tag, bool constructed, int index)
		{
			if (tag == Rebex.Internal.Asn1Tag.ContextSpecific)
			{
				if (!constructed)
					throw new CryptographicException("Distinguished name must be constructed.");
			}
			else
			{
				Asn1Decoder.CheckTag(Rebex.Internal.Asn1Tag.Sequence, tag, constructed);
			}

			this.name = null;
			this.element = new Asn1Any();
			((IAsn1Object)this.element).Initialize(Rebex.Internal.Asn1Tag.Sequence, true, 0);
			this.firstChild = null;
			this.firstChildIsName = false;
		}

		IAsn1Object IAsn1Object.GetChild(Rebex.Internal.Asn1Tag tag, bool constructed, int index)
		{
			Asn1Any child = (Asn1Any)((IAsn1Object)this.element).GetChild(tag, constructed, index);
			if (this.firstChild == null)
			{
				this.firstChild = child;
				this.firstChildIsName = tag == Rebex.Internal.Asn1Tag.Sequence && constructed;
			}
			else if (this.firstChildIsName)
			{
				throw new CryptographicException("Invalid distinguished name.");
			}

			return child;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			if (count > 0)
				throw new CryptographicException("Distinguished name must be constructed.");
		}

		void IAsn1Object.Finish()
		{
			((IAsn1Object)this.element).Finish();
			byte[] encoded = global::Asn1Internal.Asn1Writer.Encode(this.firstChildIsName ? this.firstChild : this.element);
			this.name = new DistinguishedName(encoded);
			this.element = null;
			this.firstChild = null;
		}

		void IAsn1Object.Encode(global::Asn1Internal.Asn1Writer writer)
		{
			if (this.name == null)
				throw new CryptographicException("Distinguished name is missing.");

			byte[] encoded = this.name.ToArray();
			writer.WriteRaw(encoded, 0, encoded.Length);
		}

		void galnovex.IAsn1.Accept(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			((IAsn1Object)this).Initialize((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber);
		}

		galnovex.IAsn1 galnovex.IAsn1.ResolveObject(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return new Child(((IAsn1Object)this).GetChild((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber));
		}

		void galnovex.IAsn1.OnDecoded(byte[] data, int index, int length)
		{
			((IAsn1Object)this).AppendData(data, index, length);
		}

		void galnovex.IAsn1.ComposeOut()
		{
			((IAsn1Object)this).Finish();
		}

		void galnovex.IAsn1.Explode(galnovex.Asn1Tamer target)
		{
			((IAsn1Object)this).Encode(target.Writer);
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			((IAsn1Object)this).Initialize((Rebex.Internal.Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
		}

		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return new Child(((IAsn1Object)this).GetChild((Rebex.Internal.Asn1Tag)(int)expectedTag, isCriticalTag, tagValue));
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
			((IAsn1Object)this).AppendData(buffer, offset, length);
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			((IAsn1Object)this).Finish();
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			((IAsn1Object)this).Encode(writer.Output);
		}

		/// <summary>
		/// Passes the decoding of a nested element to the captured <see cref="Asn1Any"/>.
		/// </summary>
		private sealed class Child : galnovex.IAsn1, ICryptoCollectionItem
		{
			private readonly IAsn1Object element;

			public Child(IAsn1Object element)
			{
				this.element = element;
			}

			void galnovex.IAsn1.Accept(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				this.element.Initialize((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber);
			}

			galnovex.IAsn1 galnovex.IAsn1.ResolveObject(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				return new Child(this.element.GetChild((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber));
			}

			void galnovex.IAsn1.OnDecoded(byte[] data, int index, int length)
			{
				this.element.AppendData(data, index, length);
			}

			void galnovex.IAsn1.ComposeOut()
			{
				this.element.Finish();
			}

			void galnovex.IAsn1.Explode(galnovex.Asn1Tamer target)
			{
				this.element.Encode(target.Writer);
			}

			void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
			{
				this.element.Initialize((Rebex.Internal.Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
			}

			ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
			{
				return new Child(this.element.GetChild((Rebex.Internal.Asn1Tag)(int)expectedTag, isCriticalTag, tagValue));
			}

			void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
			{
				this.element.AppendData(buffer, offset, length);
			}

			void ICryptoCollectionItem.EndDecoding()
			{
				this.element.Finish();
			}

			void ICryptoCollectionItem.Encode(Asn1Writer writer)
			{
				this.element.Encode(writer.Output);
			}
		}
	}
}
