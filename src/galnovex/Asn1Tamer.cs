using System;
using System.Collections.Generic;
using Asn1Internal;

namespace galnovex
{
	/// <summary>
	/// Writes <see cref="IAsn1"/> objects as DER into an Asn1Internal writer.
	/// </summary>
	internal class Asn1Tamer
	{
		private readonly Asn1Writer writer;

		public Asn1Tamer(Asn1Writer writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			this.writer = writer;
		}

		/// <summary>
		/// Gets the writer that receives the encoding.
		/// </summary>
		internal Asn1Writer Writer
		{
			get { return this.writer; }
		}

		/// <summary>
		/// Returns the DER encoding of an object.
		/// </summary>
		public static byte[] EncodeExternal(IAsn1 value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			return Asn1Writer.Encode(new Asn1ObjectAdapter(value));
		}

		/// <summary>
		/// Writes a SEQUENCE holding the given objects in order. Null items are left out.
		/// </summary>
		public void Bundle(IEnumerable<IAsn1> items)
		{
			if (items == null)
				throw new ArgumentNullException("items");

			List<IAsn1Object> elements = new List<IAsn1Object>();
			foreach (IAsn1 item in items)
			{
				if (item != null)
					elements.Add(new Asn1ObjectAdapter(item));
			}

			this.writer.WriteSequence(elements.ToArray());
		}

		/// <summary>
		/// Writes one object as it is, without wrapping it.
		/// </summary>
		public void Walk(IAsn1 value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			value.Explode(this);
		}

		/// <summary>
		/// Writes an object of the Asn1Internal kind.
		/// </summary>
		internal void Write(IAsn1Object value)
		{
			value.Encode(this.writer);
		}

		/// <summary>
		/// Writes bytes that already hold complete encoded elements.
		/// </summary>
		internal void WriteRaw(byte[] encoded)
		{
			this.writer.WriteRaw(encoded, 0, encoded.Length);
		}

		/// <summary>
		/// Writes a primitive element with a universal tag.
		/// </summary>
		internal void WritePrimitive(Asn1NestingMode tag, byte[] content)
		{
			this.writer.WritePrimitive((Rebex.Internal.Asn1Tag)(int)tag, content, 0, content.Length);
		}

		/// <summary>
		/// Writes an element with the given identifier octets and the encodings of the given
		/// objects as its contents.
		/// </summary>
		internal void WriteElement(byte[] identifier, IAsn1 content)
		{
			this.writer.WriteElement(identifier, EncodeExternal(content));
		}
	}
}
