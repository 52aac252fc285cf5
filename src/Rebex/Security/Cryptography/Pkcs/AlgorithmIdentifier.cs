using System;
using System.Security.Cryptography;
using Asn1Internal;
using Rebex.Internal;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Identifies an algorithm by its object identifier together with optional encoded ASN.1
	/// parameters, as a SEQUENCE of the OID and the parameters.
	/// </summary>
	public class AlgorithmIdentifier : IAsn1Object
	{
		private ObjectIdentifier oid;

		/// <summary>
		/// The complete encoding of the parameters element, or null when it is absent.
		/// </summary>
		private byte[] parameters;

		private Asn1Any oidElement;
		private Asn1Any parametersElement;

		/// <summary>
		/// Creates an empty identifier for decoding.
		/// </summary>
		public AlgorithmIdentifier()
		{
		}

		/// <summary>
		/// Creates an identifier from an OID and the complete encoding of its parameters, which
		/// may be null when the algorithm has none.
		/// </summary>
		public AlgorithmIdentifier(ObjectIdentifier oid, byte[] parameters)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			this.oid = oid;
			this.parameters = parameters;
		}

		/// <summary>
		/// Gets the object identifier of the algorithm.
		/// </summary>
		public ObjectIdentifier Oid
		{
			get { return this.oid; }
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			this.oid = null;
			this.parameters = null;
			this.oidElement = null;
			this.parametersElement = null;
		}

		/// <summary>
		/// The first element is the OID and the second one the parameters, kept whole. Later
		/// elements are ignored.
		/// </summary>
		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			if (this.oidElement == null)
			{
				if (tag != Asn1Tag.ObjectIdentifier || constructed)
					throw new CryptographicException("Algorithm identifier does not start with an OID.");

				this.oidElement = new Asn1Any(index);
				return this.oidElement;
			}

			if (this.parametersElement == null)
			{
				this.parametersElement = new Asn1Any(index);
				return this.parametersElement;
			}

			return null;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Object.Finish()
		{
			if (this.oidElement == null)
				throw new CryptographicException("Algorithm OID not found in AlgorithmIdentifier.");

			try
			{
				this.oid = ObjectIdentifier.Parse(Asn1Writer.Encode(this.oidElement));
			}
			catch (FormatException ex)
			{
				throw new CryptographicException("Invalid algorithm OID in AlgorithmIdentifier.", ex);
			}

			if (this.parametersElement != null)
				this.parameters = Asn1Writer.Encode(this.parametersElement);
		}

		void IAsn1Object.Encode(Asn1Writer writer)
		{
			if (this.oid == null)
				throw new CryptographicException("Algorithm OID is missing.");

			Asn1Writer content = new Asn1Writer();
			byte[] encodedOid = this.oid.ToArray();
			content.WriteRaw(encodedOid, 0, encodedOid.Length);
			if (this.parameters != null)
				content.WriteRaw(this.parameters, 0, this.parameters.Length);

			writer.WriteElement(new byte[] { 0x30 }, content.ToArray());
		}
	}
}
