/*
 * Exposes a certificate's extensions as an ASN.1 sequence, optionally decoded from BER bytes
 * passed to the constructor. Decoding adds each extension through the builder method (or, as an
 * owhmv node, through tbfyx), which appends an empty CertificateExtension and returns it for
 * filling. An OID string indexer finds extensions by a linear scan.
 */
using System;
using System.Linq;
using Rebex.Security.Cryptography;
using Rebex.Security.Internal;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Provides a collection of certificate extensions.
	/// </summary>
	public class CertificateExtensionCollection : CryptographicCollection<CertificateExtension>, Asn1ElementBuilder, galnovex.owhmv
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateExtensionCollection"/> class.
		/// </summary>
		internal CertificateExtensionCollection()
			: base(Asn1Flags.SequenceOfExtensions)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateExtensionCollection"/> class
		/// and populates it with data from a given segment.
		/// </summary>
		/// <param name="data">Data with which to populate the collection.</param>
		public CertificateExtensionCollection(byte[] data)
			: this()
		{
			// Decoding adds extensions to this collection through its Asn1ElementBuilder
			// implementation below.
			BerDecoder.Decode(this, data);
		}

		/// <inheritdoc />
		Asn1ElementBuilder Asn1ElementBuilder.AddNewElement(Asn1Flags flags, bool constructed, int tag)
		{
			var element = new CertificateExtension();
			InnerList.Add(element);
			return element;
		}

		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int index)
		{
			var element = new CertificateExtension();
			InnerList.Add(element);
			return element;
		}

		/// <summary>
		/// Gets the extension with the given OID in this collection, or <see langword="null"/> if the collection does not contain such extension.
		/// </summary>
		public CertificateExtension this[string oid]
		{
			get
			{
				if (oid == null)
					throw new ArgumentNullException("oid");

				// The string is parsed into an ObjectIdentifier, and each element's Oid is
				// compared with the parsed form's Value rather than with the raw argument.
				var filter = new ObjectIdentifier(oid);

				// The scan stops at the first match, so a later extension with a duplicate OID is
				// never returned here.
				foreach (var element in this)
				{
					if (element.Oid == filter.Value)
						return element;
				}

				// An OID with no matching extension returns null rather than throwing.
				return null;
			}
		}
	}
}
