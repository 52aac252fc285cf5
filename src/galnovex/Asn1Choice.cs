using System;
using Asn1Internal;
using Rebex.Internal;

namespace galnovex
{
	/// <summary>
	/// One alternative of a CHOICE whose alternatives are told apart by implicit context-specific
	/// tags: the wrapped value is encoded with its own tag replaced by [Tag].
	/// </summary>
	internal class Asn1Choice : IAsn1
	{
		private readonly IAsn1 value;
		private readonly int tag;
		private readonly Asn1NestingMode mode;

		/// <summary>
		/// Creates the alternative with the given context-specific tag number for a value whose
		/// own (universal) tag is mode.
		/// </summary>
		public Asn1Choice(IAsn1 value, int tag, Asn1NestingMode mode)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			if (tag < 0)
				throw new ArgumentOutOfRangeException("tag");

			this.value = value;
			this.tag = tag;
			this.mode = mode;
		}

		/// <summary>
		/// Gets the context-specific tag number of the alternative.
		/// </summary>
		public int Tag
		{
			get { return this.tag; }
		}

		/// <summary>
		/// Gets the wrapped value.
		/// </summary>
		public IAsn1 Value
		{
			get { return this.value; }
		}

		/// <summary>
		/// The value sees its own tag in place of the implicit context-specific one.
		/// </summary>
		public void Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			this.value.Accept(mode == Asn1NestingMode.ContextSpecific ? this.mode : mode, isProtected, tagNumber);
		}

		public IAsn1 ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return this.value.ResolveObject(mode, isProtected, tagNumber);
		}

		public void OnDecoded(byte[] data, int index, int length)
		{
			this.value.OnDecoded(data, index, length);
		}

		public void ComposeOut()
		{
			this.value.ComposeOut();
		}

		/// <summary>
		/// Writes the value's encoding with its identifier octets replaced by the context-specific
		/// tag, keeping the constructed bit.
		/// </summary>
		public void Explode(Asn1Tamer target)
		{
			byte[] result = Asn1Writer.ReplaceTag(Asn1Tamer.EncodeExternal(this.value), Asn1Tag.ContextSpecific, this.tag);
			target.WriteRaw(result);
		}
	}
}
