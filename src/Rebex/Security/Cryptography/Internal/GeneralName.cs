/*
 * Reads and writes the ASN.1 structures used for certificate alternative names and for identifying
 * signers and originators. GeneralNameCollection decodes a SEQUENCE by creating one GeneralName
 * per element. Each GeneralName picks a concrete inner item from the context tag and forwards all
 * later decoding calls to it. OtherName, IssuerAndSerialNumber and OriginatorPublicKey are
 * SEQUENCEs that hand out child items according to the tagValue they receive.
 * SubjectIdentifierValue and OriginatorIdentifierOrKey keep whichever alternative the tag selected
 * and can turn it into a SubjectIdentifier.
 */
#nullable enable
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Represents a collection of general names (<see cref="GeneralName" />).
	/// </summary>
	internal class GeneralNameCollection : CryptographicCollection<GeneralName>, ICryptoCollectionItem
	{
		internal GeneralNameCollection()
			: base(Asn1Tag.Sequence)
		{
		}

		/// <summary>
		/// This is called once per element of the SEQUENCE; the new GeneralName is added before it
		/// is decoded and then filled in place.
		/// </summary>
		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			var item = new GeneralName();
			InnerList.Add(item);

			return item;
		}

		/// <summary>
		/// Adds an item consisting of object identifier and object value (encoded in <see cref="ICryptoCollectionItem" />).
		/// </summary>
		/// <param name="identifier">ObjectIdentifier (OID).</param>
		/// <param name="value">Object value.</param>
		public void AddOtherName(ObjectIdentifier identifier, ICryptoCollectionItem value)
		{
			Add(new GeneralName(identifier, value));
		}

		/// <summary>
		/// Adds an item consisting of value and choice identifying its type (<see cref="GeneralNameType" />).
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="choice">Value type.</param>
		public void AddValue(string value, GeneralNameType choice)
		{
			Add(new GeneralName(value, choice));
		}

		/// <summary>
		/// Adds an item consisting of an IP address.
		/// </summary>
		/// <param name="value">IP address.</param>
		public void AddIPAddress(IPAddress value)
		{
			Add(new GeneralName(value));
		}

		/// <summary>
		/// Gets string values by value type (<see cref="GeneralNameType" />).
		/// </summary>
		/// <param name="choice">Value type.</param>
		/// <returns>ASCII string values of given value type.</returns>
		public string[] GetStringValues(GeneralNameType choice)
		{
			var ret = new System.Collections.Generic.List<string>();
			foreach (GeneralName gname in this)
			{
				// The cast succeeds for entries made by AddValue, which always stores an
				// Asn1String, and for decoded Rfc822Name, DnsName and UniformResourceIdentifier
				// entries; decoded entries of other types hold other item classes.
				if (gname.Type == choice)
					ret.Add(((Asn1String)gname.Value).Text!);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Gets distinguished name (Rfc2253) values.
		/// </summary>
		/// <returns>Distinguished name values.</returns>
		public DistinguishedName[] GetDirectoryNames()
		{
			var ret = new System.Collections.Generic.List<DistinguishedName>();
			foreach (GeneralName gname in this)
			{
				if (gname.Type == GeneralNameType.DirectoryName)
					ret.Add(((Asn1DistinguishedName)gname.Value).Name!);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Gets the IP addresses values
		/// </summary>
		/// <returns>IP address values.</returns>
		public IPAddress[] GetIPAddresses()
		{
			var ret = new System.Collections.Generic.List<IPAddress>();
			foreach (GeneralName gname in this)
			{
				if (gname.Type == GeneralNameType.IPAddress)
				{
					var bytes = ((Asn1OctetString)gname.Value).Value;
					// Other lengths are skipped rather than passed to the IPAddress constructor,
					// which accepts only 4 or 16 bytes.
					if (bytes.Length == 4 || bytes.Length == 16) // only IPv4 or IPv6 are supported
						ret.Add(new IPAddress(bytes));
				}
			}
			return ret.ToArray();
		}
	}

	/// <summary>
	/// Represents GeneralName.
	/// </summary>
	internal class GeneralName : ICryptoCollectionItem
	{
		/// <summary>
		/// _type decides which concrete class _choice holds; every constructor and
		/// InitializeDecoding set the two together, and the casts in the getters depend on that
		/// pairing.
		/// </summary>
		private GeneralNameType _type;
		private ICryptoCollectionItem _choice = null!;

		/// <summary>
		/// Gets the value of the current <see cref="GeneralName" /> instance.
		/// </summary>
		internal ICryptoCollectionItem Value => _choice;

		/// <summary>
		/// Gets the type which specifies the current <see cref="GeneralName" /> instance type.
		/// </summary>
		public GeneralNameType Type => _type;

		/// <summary>
		/// Initializes a new instance of the <see cref="GeneralName" /> class.
		/// </summary>
		public GeneralName()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeneralName" /> class.
		/// </summary>
		/// <param name="identifier">Object identifier.</param>
		/// <param name="value">Object value.</param>
		public GeneralName(ObjectIdentifier identifier, ICryptoCollectionItem value)
		{
			_type = GeneralNameType.OtherName;
			_choice = new OtherName(identifier, value);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeneralName" /> class.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="choice">Value type.</param>
		public GeneralName(string value, GeneralNameType choice)
		{
			// Whatever choice is passed, the text is stored as an ASCII IA5String.
			_type = choice;
			_choice = new Asn1String(Asn1Tag.IA5String, EncodingTools.ASCII, value);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeneralName" /> class with distinguished name.
		/// </summary>
		/// <param name="value">Distinguished name value.</param>
		public GeneralName(DistinguishedName value)
		{
			_type = GeneralNameType.DirectoryName;
			_choice = new Asn1DistinguishedName(value);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeneralName" /> class with an IP address.
		/// </summary>
		/// <param name="value">IP address.</param>
		public GeneralName(IPAddress value)
		{
			_type = GeneralNameType.IPAddress;
			// GetAddressBytes yields 4 bytes for IPv4 and 16 for IPv6, the two lengths
			// GetIPAddresses accepts.
			_choice = new Asn1OctetString(value.GetAddressBytes());
		}

		/// <summary>
		/// Returns distinguished name value (Rfc2253).
		/// </summary>
		/// <returns>Distinguished name.</returns>
		public DistinguishedName? GetDirectoryName()
		{
			if (_type != GeneralNameType.DirectoryName)
				return null;

			return ((Asn1DistinguishedName)_choice).Name;
		}

		/// <summary>
		/// Returns the IP address value.
		/// </summary>
		/// <returns>IP address.</returns>
		public IPAddress? GetIPAddress()
		{
			if (_type != GeneralNameType.IPAddress)
				return null;

			// A decoded value that is not 4 or 16 bytes long gives null, since the IPAddress
			// constructor accepts only those lengths.
			var bytes = ((Asn1OctetString)_choice).Value;
			if (bytes.Length != 4 && bytes.Length != 16)
				return null;

			return new IPAddress(bytes);
		}

		/// <summary>
		/// Returns the string value.
		/// </summary>
		/// <returns>String value.</returns>
		public string? GetStringValue()
		{
			// Text types return their text, directory names use DistinguishedName.ToString, IP
			// addresses use IPAddress.ToString, and OtherName or unknown types return null.
			switch (_type)
			{
				case GeneralNameType.Rfc822Name:
				case GeneralNameType.DnsName:
				case GeneralNameType.UniformResourceIdentifier:
					return ((Asn1String)_choice).Text;
				case GeneralNameType.DirectoryName:
					return ((Asn1DistinguishedName)_choice).Name.ToString();
				case GeneralNameType.IPAddress:
					return GetIPAddress()?.ToString();
				default:
					return null;
			}
		}

		public void InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			// The element must be announced as a CHOICE; the actual alternative comes from
			// tagValue.
			Asn1Helper.CheckExpectedTag(Asn1Tag.Choice, expectedTag, isCriticalTag);

			// The code treats context tags as 0x10000 plus the tag number, so tagValue 0x10002
			// gives type 2.
			_type = (GeneralNameType)(tagValue - 0x10000);
			switch (_type)
			{
				case GeneralNameType.OtherName:
					_choice = new OtherName();
					expectedTag = Asn1Tag.Sequence;
					break;
				case GeneralNameType.Rfc822Name:
				case GeneralNameType.DnsName:
				case GeneralNameType.UniformResourceIdentifier:
					_choice = new Asn1String();
					expectedTag = Asn1Tag.IA5String;
					break;
				case GeneralNameType.DirectoryName:
					_choice = new Asn1DistinguishedName();
					expectedTag = Asn1Tag.Sequence;
					break;
				case GeneralNameType.IPAddress:
					_choice = new Asn1OctetString();
					expectedTag = Asn1Tag.OctetString;
					break;
				default:
					// Unknown alternatives are kept as a raw blob, and because expectedTag becomes
					// None they receive no further initialization.
					_choice = new Asn1Blob();
					expectedTag = Asn1Tag.None;
					break;
			}

			// The inner item is initialized against the universal tag its content stands for
			// instead of CHOICE, together with the original tagValue.
			if (expectedTag != Asn1Tag.None)
				_choice.InitializeDecoding(expectedTag, isCriticalTag, tagValue);
		}

		/// <summary>
		/// All remaining decoding calls go to the inner item, so InitializeDecoding must run first;
		/// until then _choice is null.
		/// </summary>
		public ICryptoCollectionItem CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return _choice.CreateDecodingItem(expectedTag, isCriticalTag, tagValue);
		}

		public void DecodeContent(byte[] buffer, int offset, int length)
		{
			_choice.DecodeContent(buffer, offset, length);
		}

		public void EndDecoding()
		{
			_choice.EndDecoding();
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			if (_type == GeneralNameType.DirectoryName)
			{
				// DirectoryName contains the CHOICE explicitly
				writer.WriteExplicit((int)_type, _choice);
			}
			else
			{
				// Every other alternative is written with its own tag replaced by the context tag
				// whose number is the type value.
				writer.WriteImplicit((int)_type, _choice);
			}
		}
	}

	internal class OtherName : ICryptoCollectionItem
	{
		private readonly Asn1ObjectIdentifier _oid;
		private readonly Asn1Blob _value;

		public OtherName()
		{
			_oid = new Asn1ObjectIdentifier();
			_value = new Asn1Blob();
		}

		public OtherName(ObjectIdentifier identifier, ICryptoCollectionItem value)
		{
			_oid = new Asn1ObjectIdentifier(identifier);
			// The value is encoded to bytes once, here, and only that blob is kept and written
			// later.
			_value = new Asn1Blob(Asn1Writer.Encode(value));
		}

		public ObjectIdentifier TypeId => _oid.Oid!;

		public byte[]? Value => _value == null ? null : _value.Data;

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			Asn1Helper.CheckExpectedTag(Asn1Tag.Sequence, expectedTag, isCriticalTag);
		}

		ICryptoCollectionItem? ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			// tagValue 0 hands out the OID item, and 0x10000, which is context tag 0 in this
			// numbering, hands out an explicit wrapper that fills _value; anything else returns
			// null.
			switch (tagValue)
			{
				case 0:
					return _oid;
				case 0x10000:
					return new ExplicitTaggedValue(_value, 0);
				default:
					return null;
			}
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length) { }

		void ICryptoCollectionItem.EndDecoding()
		{
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			// Encoding mirrors decoding: a SEQUENCE of the OID followed by the value inside an
			// explicit context tag 0.
			writer.WriteSequence(new ICryptoCollectionItem[] { _oid, new ExplicitTaggedValue(_value, 0) });
		}
	}

	internal class IssuerAndSerialNumber : ICryptoCollectionItem
	{
		/// <summary>
		/// Both fields stay null until they are set by the value constructor or by decoding.
		/// EndDecoding rejects input that lacks either one, which keeps the null-forgiving
		/// accessors sound on decoded objects.
		/// </summary>
		private Asn1DistinguishedName? _issuer;
		private Asn1Integer? _serialNumber;

		public IssuerAndSerialNumber()
		{

		}

		public IssuerAndSerialNumber(Rebex.Security.Certificates.DistinguishedName name, byte[] number)
		{
			_issuer = new Asn1DistinguishedName(name);
			_serialNumber = new Asn1Integer(number);
		}

		public DistinguishedName Issuer => _issuer!.Name;

		public byte[] SerialNumber => _serialNumber!.Value;

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			Asn1Helper.CheckExpectedTag(Asn1Tag.Sequence, expectedTag, isCriticalTag);
		}

		ICryptoCollectionItem? ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			// tagValue 0 creates the issuer name and 1 creates the serial number; each call
			// replaces any earlier item, and other values return null.
			switch (tagValue)
			{
				case 0:
					_issuer = new Asn1DistinguishedName();
					return _issuer;

				case 1:
					_serialNumber = new Asn1Integer();
					return _serialNumber;

				default:
					return null;
			}
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length) { }

		void ICryptoCollectionItem.EndDecoding()
		{
			if (_issuer == null)
				throw new CryptographicException("Subject identifier does not contain an issuer.");

			if (_serialNumber == null)
				throw new CryptographicException("Subject identifier does not contain a serial number.");
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			// Issuer is written before serial number, so the instance must have been built with
			// values or fully decoded before it is encoded.
			writer.WriteConstructed(Asn1Tag.Sequence, new ICryptoCollectionItem[] { _issuer!, _serialNumber! });
		}
	}

	internal class OriginatorPublicKey : ICryptoCollectionItem
	{
		private AlgorithmIdentifier? _algorithm;
		private Asn1Blob? _publicKey;

		public OriginatorPublicKey()
		{

		}

		public AlgorithmIdentifier? Algorithm => _algorithm;

		/// <summary>
		/// The key blob exists only after a decode that reached tagValue 1.
		/// </summary>
		public byte[]? PublicKey => _publicKey!.Data;

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			Asn1Helper.CheckExpectedTag(Asn1Tag.Sequence, expectedTag, isCriticalTag);
		}

		ICryptoCollectionItem? ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			switch (tagValue)
			{
				case 0:
					_algorithm = new AlgorithmIdentifier();
					return _algorithm;

				case 1:
					_publicKey = new Asn1Blob();
					return _publicKey;

				default:
					return null;
			}
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length) { }

		void ICryptoCollectionItem.EndDecoding()
		{
			// Both parts are required; a SEQUENCE missing either one fails with
			// CryptographicException once decoding ends.
			if (_algorithm == null)
				throw new CryptographicException("Originator identifier does not contain an algorithm.");

			if (_publicKey == null)
				throw new CryptographicException("Originator identifier does not contain a public key.");

		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			writer.WriteConstructed(Asn1Tag.Sequence, new ICryptoCollectionItem[] { _algorithm!, _publicKey! });
		}
	}

	/// <summary>
	/// Holds whichever of the two alternatives the tag selected, plus the TaggedValue wrapper used
	/// to decode or encode it; the other alternative stays null.
	/// </summary>
	internal class SubjectIdentifierValue
	{
		private IssuerAndSerialNumber? _issuerSerial;
		private Asn1OctetString? _subjectKeyID;

		private ICryptoCollectionItem _taggedValue;

		public SubjectIdentifierValue(IssuerAndSerialNumber issuerSerial)
		{
			_issuerSerial = issuerSerial;
			// Issuer and serial number is carried under tag number 0 as a SEQUENCE, while the
			// subject key ID constructor uses tag 2 and OCTET STRING.
			_taggedValue = new TaggedValue(_issuerSerial, 0, Asn1Tag.Sequence);
		}

		public SubjectIdentifierValue(Asn1OctetString subjectKeyID)
		{
			_subjectKeyID = subjectKeyID;
			_taggedValue = new TaggedValue(_subjectKeyID, 2, Asn1Tag.OctetString);
		}

		/// <summary>
		/// Issuer and serial number wins when both are set; the result is null only when an unknown
		/// tag left both fields null.
		/// </summary>
		public SubjectIdentifier? ToSubjectIdentifier()
		{
			if (_issuerSerial != null)
				return new SubjectIdentifier(_issuerSerial);

			if (_subjectKeyID != null)
				return new SubjectIdentifier(_subjectKeyID);

			return null;
		}

		public SubjectIdentifierValue(int tagValue)
		{
			switch (tagValue)
			{
				// 0x10000 and 0x10002 are context tags 0 and 2 in this numbering; any other tag
				// gives IgnoredItem.Instance, and ToSubjectIdentifier then returns null.
				case 0x10000:
					_issuerSerial = new IssuerAndSerialNumber();
					_taggedValue = new TaggedValue(_issuerSerial, 0, Asn1Tag.Sequence);
					break;

				case 0x10002:
					_subjectKeyID = new Asn1OctetString();
					_taggedValue = new TaggedValue(_subjectKeyID, 2, Asn1Tag.OctetString);
					break;

				default:
					_taggedValue = IgnoredItem.Instance;
					break;
			};
		}

		public ICryptoCollectionItem GetTaggedValue()
		{
			return _taggedValue;
		}
	}

	internal class OriginatorIdentifierOrKey : ICryptoCollectionItem
	{
		private IssuerAndSerialNumber? _issuerSerial;
		private Asn1OctetString? _subjectKeyID;
		private OriginatorPublicKey? _originatorKey;

		private ICryptoCollectionItem? _taggedValue;

		public SubjectIdentifier? ToSubjectIdentifier()
		{
			if (_issuerSerial != null)
				return new SubjectIdentifier(_issuerSerial);

			if (_subjectKeyID != null)
				return new SubjectIdentifier(_subjectKeyID);

			if (_originatorKey != null)
				return new SubjectIdentifier(_originatorKey);

			return null;
		}

		public OriginatorIdentifierOrKey()
		{
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			Asn1Helper.CheckExpectedTag(Asn1Tag.Choice, expectedTag, isCriticalTag);

			switch (tagValue)
			{
				// tagValue 0 is handled by IssuerAndSerialNumber itself without a wrapper, while
				// 0x10000 and 0x10001 wrap the subject key ID and the originator key under tag
				// numbers 0 and 1.
				case 0:
					_taggedValue = _issuerSerial = new IssuerAndSerialNumber();
					break;

				case 0x10000:
					_subjectKeyID = new Asn1OctetString();
					_taggedValue = new TaggedValue(_subjectKeyID, 0, Asn1Tag.OctetString);
					break;

				case 0x10001:
					_originatorKey = new OriginatorPublicKey();
					_taggedValue = new TaggedValue(_originatorKey, 1, Asn1Tag.Sequence);
					break;

				default:
					_taggedValue = IgnoredItem.Instance;
					break;
			}

			// The chosen item receives the same arguments, so its own tag checks run on this
			// element as well.
			_taggedValue.InitializeDecoding(expectedTag, isCriticalTag, tagValue);
		}

		ICryptoCollectionItem? ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			// Before InitializeDecoding, _taggedValue is null and every forwarding method does
			// nothing or returns null.
			if (_taggedValue != null)
				return _taggedValue.CreateDecodingItem(expectedTag, isCriticalTag, tagValue);

			return null;
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
			if (_taggedValue != null)
				_taggedValue.DecodeContent(buffer, offset, length);
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			if (_taggedValue != null)
				_taggedValue.EndDecoding();
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			// No constructor sets _taggedValue, so only a decoded instance can be encoded.
			_taggedValue!.Encode(writer);
		}
	}
}
