using System;
using System.Security.Cryptography;
using Asn1Internal;

namespace galnovex
{
	/// <summary>
	/// Keeps one element as its complete encoding, for data such as a signed structure that must
	/// be written back byte for byte.
	/// </summary>
	internal class Asn1Raw : IAsn1
	{
		private byte[] value;
		private Asn1Any element;

		public Asn1Raw()
		{
		}

		/// <summary>
		/// Creates the element from its complete encoding.
		/// </summary>
		public Asn1Raw(byte[] value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			this.value = value;
		}

		/// <summary>
		/// Gets the complete encoding of the element: identifier, length and contents.
		/// </summary>
		public byte[] Value
		{
			get { return this.value; }
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			this.value = null;
			this.element = new Asn1Any();
			((IAsn1Object)this.element).Initialize((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber);
		}

		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return new Asn1RawChild(((IAsn1Object)this.element).GetChild((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber));
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length)
		{
			((IAsn1Object)this.element).AppendData(data, index, length);
		}

		void IAsn1.ComposeOut()
		{
			((IAsn1Object)this.element).Finish();
			this.value = Asn1Writer.Encode(this.element);
			this.element = null;
		}

		void IAsn1.Explode(Asn1Tamer target)
		{
			if (this.value == null)
				throw new CryptographicException("The ASN.1 element has no value.");

			target.WriteRaw(this.value);
		}

		/// <summary>
		/// Passes a nested element of a raw element on to the Asn1Any that keeps it.
		/// </summary>
		private sealed class Asn1RawChild : IAsn1
		{
			private readonly IAsn1Object element;

			public Asn1RawChild(IAsn1Object element)
			{
				this.element = element;
			}

			void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				this.element.Initialize((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber);
			}

			IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				return new Asn1RawChild(this.element.GetChild((Rebex.Internal.Asn1Tag)(int)mode, isProtected, tagNumber));
			}

			void IAsn1.OnDecoded(byte[] data, int index, int length)
			{
				this.element.AppendData(data, index, length);
			}

			void IAsn1.ComposeOut()
			{
				this.element.Finish();
			}

			void IAsn1.Explode(Asn1Tamer target)
			{
				target.Write(this.element);
			}
		}
	}
}
