using System;
using Asn1Internal;
using Rebex.Internal;

namespace Rebex.Security.Internal
{
	/// <summary>
	/// Decodes BER data into an <see cref="Asn1ElementBuilder"/> through the ASN.1 decoder.
	/// </summary>
	internal static class BerDecoder
	{
		/// <summary>
		/// Decodes the single element that fills the data into the builder.
		/// </summary>
		/// <exception cref="System.Security.Cryptography.CryptographicException">The data is not a single well-formed element.</exception>
		public static void Decode(Asn1ElementBuilder builder, byte[] data)
		{
			if (builder == null)
				throw new ArgumentNullException("builder");

			Asn1Decoder.Decode(new BuilderTarget(builder), data);
		}

		private sealed class BuilderTarget : IAsn1Object
		{
			private readonly Asn1ElementBuilder builder;

			public BuilderTarget(Asn1ElementBuilder builder)
			{
				this.builder = builder;
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				int number = index >= Asn1Decoder.ContextSpecificIndex ? index : (int)tag;
				Asn1ElementBuilder child = builder.AddNewElement(Asn1Flags.None, constructed, number);
				return child == null ? null : new BuilderTarget(child);
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
				IAsn1Object content = builder as IAsn1Object;
				if (content != null)
					content.AppendData(buffer, offset, count);
			}

			void IAsn1Object.Finish()
			{
			}

			void IAsn1Object.Encode(Asn1Writer writer)
			{
				throw new NotSupportedException("A builder is decoded only.");
			}
		}
	}
}
