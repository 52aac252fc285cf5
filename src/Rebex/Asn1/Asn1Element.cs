using Rebex.Internal;

namespace Rebex.Asn1
{
	/// <summary>
	/// The tag of an ASN.1 element as the collection layer passes it around. It converts freely to
	/// and from <see cref="Asn1Tag"/>, which holds the tag values, and from the tags of the other
	/// ASN.1 object kinds (galnovex.Asn1NestingMode and
	/// Rebex.Security.Cryptography.Internal.Asn1Tag), which share those values.
	/// </summary>
	internal struct Asn1Element
	{
		private readonly Asn1Tag tag;

		public Asn1Element(Asn1Tag tag)
		{
			this.tag = tag;
		}

		/// <summary>
		/// Gets the tag.
		/// </summary>
		public Asn1Tag Tag
		{
			get { return this.tag; }
		}

		public static implicit operator Asn1Element(Asn1Tag tag)
		{
			return new Asn1Element(tag);
		}

		public static implicit operator Asn1Element(galnovex.Asn1NestingMode mode)
		{
			return new Asn1Element((Asn1Tag)(int)mode);
		}

		public static implicit operator Asn1Element(Rebex.Security.Cryptography.Internal.Asn1Tag tag)
		{
			return new Asn1Element((Asn1Tag)(int)tag);
		}

		/// <summary>
		/// A SEQUENCE OF collection is written as a universal SEQUENCE; the context-tagged forms
		/// keep the context class.
		/// </summary>
		public static implicit operator Asn1Element(Rebex.Security.Internal.Asn1Flags flags)
		{
			switch (flags)
			{
				case Rebex.Security.Internal.Asn1Flags.ExplicitSequenceOf:
				case Rebex.Security.Internal.Asn1Flags.ImplicitSequenceOf:
					return new Asn1Element(Asn1Tag.ContextSpecific);
				default:
					return new Asn1Element(Asn1Tag.Sequence);
			}
		}

		public static implicit operator Asn1Tag(Asn1Element element)
		{
			return element.tag;
		}

		public override string ToString()
		{
			return this.tag.ToString();
		}
	}
}
