using System;
using System.Security.Cryptography;
using Asn1Internal;
using Rebex.Internal;

namespace galnovex
{
	/// <summary>
	/// An explicitly tagged element: a constructed context-specific tag whose only content is
	/// the complete encoding of the wrapped object.
	/// </summary>
	internal class Asn1ExplicitTag : IAsn1
	{
		private readonly IAsn1 inner;
		private readonly int tagNumber;
		private bool received;

		public Asn1ExplicitTag(IAsn1 inner, int tagNumber)
		{
			if (inner == null)
				throw new ArgumentNullException("inner");
			if (tagNumber < 0)
				throw new ArgumentOutOfRangeException("tagNumber");

			this.inner = inner;
			this.tagNumber = tagNumber;
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			if (mode != Asn1NestingMode.ContextSpecific || !isProtected)
				throw new CryptographicException("Expected an explicitly tagged ASN.1 element.");

			this.received = false;
		}

		/// <summary>
		/// The single nested element goes to the wrapped object; a second one is an error.
		/// </summary>
		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			if (this.received)
				throw new CryptographicException("An explicitly tagged ASN.1 element holds more than one element.");

			this.received = true;
			return this.inner;
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length)
		{
		}

		void IAsn1.ComposeOut()
		{
			if (!this.received)
				throw new CryptographicException("An explicitly tagged ASN.1 element is empty.");
		}

		void IAsn1.Explode(Asn1Tamer target)
		{
			target.WriteElement(Asn1Writer.GetIdentifier(Asn1Tag.ContextSpecific, true, this.tagNumber), this.inner);
		}
	}
}
