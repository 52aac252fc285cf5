using System;
using System.Security.Cryptography;
using Asn1Internal;
using Rebex.Internal;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Identifies an algorithm by its object identifier together with optional encoded ASN.1
	/// parameters, as a SEQUENCE of the OID and the parameters. It decodes and encodes the same
	/// way for each kind of ASN.1 object it serves as.
	/// </summary>
	public class AlgorithmIdentifier : IAsn1Object, galnovex.IAsn1, Rebex.Security.Cryptography.Internal.ICryptoCollectionItem, galnovex.owhmv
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
		/// Creates an identifier from an OID, with the parameters absent.
		/// </summary>
		public AlgorithmIdentifier(ObjectIdentifier oid)
			: this(oid, null)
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

		/// <summary>
		/// Creates an identifier whose parameters are the encoded <paramref name="parameterOid"/>
		/// (a named curve, for example). When it equals <paramref name="oid"/>, the OID already
		/// names the whole algorithm and the parameters are left absent.
		/// </summary>
		internal static AlgorithmIdentifier nhcjz(ObjectIdentifier oid, ObjectIdentifier parameterOid)
		{
			if (parameterOid == null || parameterOid.Value == oid.Value)
				return new AlgorithmIdentifier(oid, null);
			return new AlgorithmIdentifier(oid, parameterOid.ToArray());
		}

		/// <summary>
		/// Returns the identifier of the signature algorithm that a key of the given algorithm
		/// signs with using the given hash; without a hash, SHA-256 is used.
		/// </summary>
		internal static AlgorithmIdentifier jjasc(AsymmetricKeyAlgorithmId algorithm, SignatureHashAlgorithm? hashAlgorithm)
		{
			SignatureHashAlgorithm hash = hashAlgorithm ?? SignatureHashAlgorithm.SHA256;

			string oid = null;
			switch (algorithm)
			{
				case AsymmetricKeyAlgorithmId.RSA:
					switch (hash)
					{
						case SignatureHashAlgorithm.MD5: oid = "1.2.840.113549.1.1.4"; break;
						case SignatureHashAlgorithm.SHA1: oid = "1.2.840.113549.1.1.5"; break;
						case SignatureHashAlgorithm.SHA224: oid = "1.2.840.113549.1.1.14"; break;
						case SignatureHashAlgorithm.SHA256: oid = "1.2.840.113549.1.1.11"; break;
						case SignatureHashAlgorithm.SHA384: oid = "1.2.840.113549.1.1.12"; break;
						case SignatureHashAlgorithm.SHA512: oid = "1.2.840.113549.1.1.13"; break;
					}
					// RSA signature algorithms carry NULL parameters.
					if (oid != null)
						return new AlgorithmIdentifier(oid, new Asn1Null().GetEncoded());
					break;
				case AsymmetricKeyAlgorithmId.DSA:
					switch (hash)
					{
						case SignatureHashAlgorithm.SHA1: oid = "1.2.840.10040.4.3"; break;
						case SignatureHashAlgorithm.SHA224: oid = "2.16.840.1.101.3.4.3.1"; break;
						case SignatureHashAlgorithm.SHA256: oid = "2.16.840.1.101.3.4.3.2"; break;
					}
					break;
				case AsymmetricKeyAlgorithmId.ECDsa:
					switch (hash)
					{
						case SignatureHashAlgorithm.SHA1: oid = "1.2.840.10045.4.1"; break;
						case SignatureHashAlgorithm.SHA224: oid = "1.2.840.10045.4.3.1"; break;
						case SignatureHashAlgorithm.SHA256: oid = "1.2.840.10045.4.3.2"; break;
						case SignatureHashAlgorithm.SHA384: oid = "1.2.840.10045.4.3.3"; break;
						case SignatureHashAlgorithm.SHA512: oid = "1.2.840.10045.4.3.4"; break;
					}
					break;
				case AsymmetricKeyAlgorithmId.EdDsa:
					// Ed25519 hashes with SHA-512 itself; its signature algorithm is the key's OID
					// with no parameters.
					return new AlgorithmIdentifier(PrivateKeyInfo.Ed25519Oid, null);
				default:
					throw new CryptographicException("Signing is not supported by this algorithm.");
			}

			if (oid == null)
				throw new CryptographicException("Unsupported signature hash algorithm.");
			return new AlgorithmIdentifier(oid, null);
		}

		/// <summary>
		/// Returns the hash algorithm of this signature algorithm (RSA PKCS#1 v1.5, DSA, ECDSA or
		/// Ed25519, which hashes with SHA-512). For another algorithm it throws when
		/// <paramref name="throwOnUnknown"/> is true and returns 0 otherwise.
		/// </summary>
		internal HashingAlgorithmId idgim(bool throwOnUnknown)
		{
			switch (this.oid == null ? null : this.oid.Value)
			{
				case "1.2.840.113549.1.1.4":
					return HashingAlgorithmId.MD5;
				case "1.2.840.113549.1.1.5":
				case "1.2.840.10040.4.3":
				case "1.2.840.10045.4.1":
					return HashingAlgorithmId.SHA1;
				case "1.2.840.113549.1.1.14":
				case "2.16.840.1.101.3.4.3.1":
				case "1.2.840.10045.4.3.1":
					return HashingAlgorithmId.SHA224;
				case "1.2.840.113549.1.1.11":
				case "2.16.840.1.101.3.4.3.2":
				case "1.2.840.10045.4.3.2":
					return HashingAlgorithmId.SHA256;
				case "1.2.840.113549.1.1.12":
				case "1.2.840.10045.4.3.3":
					return HashingAlgorithmId.SHA384;
				case "1.2.840.113549.1.1.13":
				case "1.2.840.10045.4.3.4":
				case "1.3.101.112":
					return HashingAlgorithmId.SHA512;
				default:
					if (throwOnUnknown)
						throw new CryptographicException("Unsupported signature algorithm.");
					return 0;
			}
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

		void galnovex.IAsn1.Accept(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			((IAsn1Object)this).Initialize((Asn1Tag)(int)mode, isProtected, tagNumber);
		}

		galnovex.IAsn1 galnovex.IAsn1.ResolveObject(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			IAsn1Object child = ((IAsn1Object)this).GetChild((Asn1Tag)(int)mode, isProtected, tagNumber);
			return child == null ? null : new AnyChild(child);
		}

		void galnovex.IAsn1.OnDecoded(byte[] data, int index, int length)
		{
		}

		void galnovex.IAsn1.ComposeOut()
		{
			((IAsn1Object)this).Finish();
		}

		void galnovex.IAsn1.Explode(galnovex.Asn1Tamer target)
		{
			((IAsn1Object)this).Encode(target.Writer);
		}

		void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.InitializeDecoding(Rebex.Security.Cryptography.Internal.Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			((IAsn1Object)this).Initialize((Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
		}

		Rebex.Security.Cryptography.Internal.ICryptoCollectionItem Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.CreateDecodingItem(Rebex.Security.Cryptography.Internal.Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			IAsn1Object child = ((IAsn1Object)this).GetChild((Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
			return child == null ? null : new AnyChild(child);
		}

		void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
		}

		void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.EndDecoding()
		{
			((IAsn1Object)this).Finish();
		}

		void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.Encode(Rebex.Security.Cryptography.Internal.Asn1Writer writer)
		{
			((IAsn1Object)this).Encode(writer.Output);
		}

		void galnovex.owhmv.mukxj(galnovex.impwc type, bool constructed, int index)
		{
			((IAsn1Object)this).Initialize(ToTag(type), constructed, index);
		}

		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int index)
		{
			IAsn1Object child = ((IAsn1Object)this).GetChild(ToTag(type), constructed, index);
			return child == null ? null : new AnyChild(child);
		}

		void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void galnovex.owhmv.bcyuv()
		{
			((IAsn1Object)this).Finish();
		}

		void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
		{
			writer.WriteEncoded(Asn1Writer.Encode(this));
		}

		/// <summary>
		/// An owhmv type below 0x8000 is a universal tag number; a higher one carries the tag
		/// class in bits 15 and 16, as kpdfr gives it for tagged elements.
		/// </summary>
		private static Asn1Tag ToTag(galnovex.impwc type)
		{
			int value = (int)type;
			if (value < 0x8000)
				return (Asn1Tag)value;

			switch ((value >> 9) & 0xC0)
			{
				case 0x40: return Asn1Tag.Application;
				case 0xC0: return Asn1Tag.Private;
				default: return Asn1Tag.ContextSpecific;
			}
		}

		/// <summary>
		/// Passes a nested element (the OID, the parameters or anything inside them) on to the
		/// object that keeps it, for the other kinds of ASN.1 object.
		/// </summary>
		private sealed class AnyChild : galnovex.IAsn1, Rebex.Security.Cryptography.Internal.ICryptoCollectionItem, galnovex.owhmv
		{
			private readonly IAsn1Object element;

			public AnyChild(IAsn1Object element)
			{
				this.element = element;
			}

			void galnovex.IAsn1.Accept(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				this.element.Initialize((Asn1Tag)(int)mode, isProtected, tagNumber);
			}

			galnovex.IAsn1 galnovex.IAsn1.ResolveObject(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				IAsn1Object child = this.element.GetChild((Asn1Tag)(int)mode, isProtected, tagNumber);
				return child == null ? null : new AnyChild(child);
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

			void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.InitializeDecoding(Rebex.Security.Cryptography.Internal.Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
			{
				this.element.Initialize((Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
			}

			Rebex.Security.Cryptography.Internal.ICryptoCollectionItem Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.CreateDecodingItem(Rebex.Security.Cryptography.Internal.Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
			{
				IAsn1Object child = this.element.GetChild((Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
				return child == null ? null : new AnyChild(child);
			}

			void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
			{
				this.element.AppendData(buffer, offset, length);
			}

			void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.EndDecoding()
			{
				this.element.Finish();
			}

			void galnovex.owhmv.mukxj(galnovex.impwc type, bool constructed, int index)
			{
				this.element.Initialize(ToTag(type), constructed, index);
			}

			galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int index)
			{
				IAsn1Object child = this.element.GetChild(ToTag(type), constructed, index);
				return child == null ? null : new AnyChild(child);
			}

			void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
			{
				this.element.AppendData(buffer, offset, count);
			}

			void galnovex.owhmv.bcyuv()
			{
				this.element.Finish();
			}

			void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
			{
				writer.WriteEncoded(Asn1Writer.Encode(this.element));
			}

			void Rebex.Security.Cryptography.Internal.ICryptoCollectionItem.Encode(Rebex.Security.Cryptography.Internal.Asn1Writer writer)
			{
				this.element.Encode(writer.Output);
			}
		}
	}
}
