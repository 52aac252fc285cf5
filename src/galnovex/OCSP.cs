/*
 * Decodes and encodes the status request and response structures through the IAsn1 callbacks.
 * During decoding, Accept checks the outer shape, ResolveObject creates and stores an empty child
 * for each tag met, and ComposeOut checks required fields once the children are filled. During
 * encoding, Explode passes the fields that are present to the Asn1Tamer in order and leaves out
 * absent or empty optional ones. OcspRequest.Load keeps the raw TBSRequest bytes and parses them
 * into TbsRequest, Request and CertIdentifier objects. Responses are built from SingleResponse
 * entries whose CertStatus holds a good, revoked or unknown choice.
 */
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace galnovex
{
    // Sequence of SingleResponse structures (https://tools.ietf.org/html/rfc6960#section-4.2.1).
    internal class SingleResponseCollection : CryptographicCollection<SingleResponse>, IAsn1
    {
        // Creates an instance of this class.
        public SingleResponseCollection()
            : base(Asn1NestingMode.Sequence)
        {
        }

        // Resolves the type of object that represents the given Asn1Tag value.
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            // The tag number is not checked: every child becomes a new, empty SingleResponse. It
            // is appended before it is returned, so the decoder fills it in place and entries keep
            // their arrival order.
            SingleResponse item = new SingleResponse();
            this.InnerList.Add(item);
            return item;
        }
    }

    // Defines the SingleResponse (https://tools.ietf.org/html/rfc6960#section-4.2.1) class.
    internal class SingleResponse : IAsn1
    {
        // Declares the CertID field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private CertIdentifier _certId;

        // Gets the CertID field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public CertIdentifier CertId
        {
            get { return this._certId; }
        }

        // Declares the CertStatus field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private CertStatus _certStatus;

        // Gets the CertStatus field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public CertStatus CertStatus
        {
            get { return this._certStatus; }
        }

        // Declares the ThisUpdate field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private Asn1Time _thisUpdate;

        // Gets the ThisUpdate field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public DateTime ThisUpdate
        {
            // Throws if ThisUpdate was never set, because _thisUpdate is dereferenced without a
            // null check; both the public constructor and decoding tag 1 set it.
            get { return this._thisUpdate.GetValue(); }
        }

        // Declares the NextUpdate field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private Asn1Time _nextUpdate;

        // Gets the NextUpdate field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public DateTime? NextUpdate
        {
            // Returns null when the optional NextUpdate was neither passed to the constructor nor
            // decoded.
            get { return this._nextUpdate?.GetValue(); }
        }

        // Declares the SingleExtensions field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private OcspExtensionCollection _extensions;

        // Gets the SingleExtensions field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public OcspExtensionCollection Extensions
        {
            // The first read creates and keeps an empty collection. This does not change the
            // encoding, because Explode skips a collection with no items.
            get { return this._extensions ?? (this._extensions = OcspExtensionCollection.Create()); }
        }

        /// <summary>
        /// Used by SingleResponseCollection while decoding; the fields stay null until
        /// ResolveObject fills them.
        /// </summary>
        internal SingleResponse() { }

        // Creates an instance of this class for client use.
        public SingleResponse(CertIdentifier certId, CertStatus certStatus, DateTime thisUpdate, DateTime? nextUpdate, params OcspExtension[] extensions)
        {
            this._certId = certId;
            this._certStatus = certStatus;
            // Times are stored as GeneralizedTime, so the encoding of ThisUpdate and NextUpdate
            // does not depend on the year range.
            this._thisUpdate = new Asn1Time(thisUpdate, Asn1NestingMode.GeneralizedTime);

            // A null nextUpdate leaves _nextUpdate null, so Explode writes no NextUpdate field.
            if (nextUpdate != null)
            {
                this._nextUpdate = new Asn1Time(nextUpdate.Value, Asn1NestingMode.GeneralizedTime);
            }

            // A null or empty extensions array leaves _extensions null, and nothing is encoded for
            // it.
            if (extensions != null && extensions.Length > 0)
            {
                this._extensions = OcspExtensionCollection.Create(extensions);
            }
        }

        #region IAsnSerializable interface for serialization

        /// <summary>
        /// The element must arrive as a sequence; the check is left to Asn1Decoder.Accept.
        /// </summary>
        void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            Asn1Decoder.Accept(Asn1NestingMode.Sequence, mode, isProtected);
        }

        // Resolves the type of object that represents the given Asn1Tag value.
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            // Tag numbers 65536 and 65537 are shared by two meanings, and the first CertStatus
            // choices are chosen by whether ThisUpdate has been resolved yet. Fields must arrive
            // in order CertID, status, ThisUpdate, then the optional ones. Example: for a good
            // entry, 0 creates CertID, 65536 arrives with _thisUpdate null and becomes the good
            // status, 1 creates ThisUpdate, and a later 65536 becomes NextUpdate.
            switch (tagNumber)
            {
                case 0:
                    this._certId = new CertIdentifier();
                    return this._certId;
                case 1:
                    this._thisUpdate = new Asn1Time();
                    return this._thisUpdate;
                // Before ThisUpdate the tag selects the good status; after it, the value is
                // NextUpdate, wrapped in the same Asn1ExplicitTag 0 that Explode writes.
                case 65536:
                    if (this._thisUpdate == null)
                    {
                        this._certStatus = CertStatus.Resolve(mode, isProtected, tagNumber);
                        return this._certStatus;
                    }
                    else
                    {
                        this._nextUpdate = new Asn1Time();
                        return new Asn1ExplicitTag(this._nextUpdate, 0);
                    }
                // Before ThisUpdate the tag selects the revoked status; after it, the value is the
                // extension collection in Asn1ExplicitTag 1, as Explode writes it.
                case 65537:
                    if (this._thisUpdate == null)
                    {
                        this._certStatus = CertStatus.Resolve(mode, isProtected, tagNumber);
                        return this._certStatus;
                    }
                    else
                    {
                        this._extensions = new OcspExtensionCollection();
                        return new Asn1ExplicitTag(this._extensions, 1);
                    }
                // This tag has only one meaning here, the unknown status, so no order check is
                // needed.
                case 65538:
                    this._certStatus = CertStatus.Resolve(mode, isProtected, tagNumber);
                    return this._certStatus;
                // Returning null for any other tag leaves that element unmapped to any field.
                default:
                    return null;
            }
        }

        // Perform a final validate and cleanup.
        void IAsn1.ComposeOut()
        {
            // Runs after all children are decoded, so a missing required field is reported here
            // rather than surfacing later as a null dereference in a getter.
            if (this._certId == null)
            {
                throw new CryptographicException("CertID not found in BasicOcspResponse.");
            }

            if (this._certStatus == null)
            {
                throw new CryptographicException("CertStatus not found in BasicOcspResponse.");
            }

            if (this._thisUpdate == null)
            {
                throw new CryptographicException("ThisUpdate not found in BasicOcspResponse.");
            }

            // Decoded extensions are composed only when present; entries without any extensions
            // skip this.
            if (this._extensions != null)
            {
                this._extensions.Compose();
            }
        }

        void IAsn1.OnDecoded(byte[] data, int index, int length) { }

        // Merge all child fields into the BER encoding.
        void IAsn1.Explode(Asn1Tamer target)
        {
            // The three required fields go first and in fixed order, which is also the order
            // ResolveObject relies on when it reads the encoding back.
            var fields = new List<IAsn1>()
            {
                this._certId,
                this._certStatus,
                this._thisUpdate,
            };

            // Wrapping with explicit tag 0 matches the 65536 branch that ResolveObject takes once
            // ThisUpdate is known.
            if (this._nextUpdate != null)
            {
                fields.Add(new Asn1ExplicitTag(this._nextUpdate, 0));
            }

            // An empty collection, such as one created only by reading the Extensions getter, is
            // left out.
            if (this._extensions != null && this._extensions.Count > 0)
            {
                fields.Add(new Asn1ExplicitTag(this._extensions, 1));
            }

            // Bundle receives the fields in list order; absent optional fields were never added,
            // so no nulls reach it except for required fields left unset.
            target.Bundle(fields);
        }

        #endregion
    }

    // Defines the CertStatus (https://tools.ietf.org/html/rfc6960#section-4.2.1) class.
    internal class CertStatus : IAsn1
    {
        // Gets a bool value indicating if this status is for a revoked certificate (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public bool IsRevoked { get { return this.StatusType == CertStatusType.Revoked; } }

        // Gets the kind of status held by this choice.
        public CertStatusType StatusType { get { return (CertStatusType)this._choice.Tag; } }

        // Gets the RevokedInfo (https://tools.ietf.org/html/rfc6960#section-4.2.1) or null.
        public RevokedInfo RevokedInfo { get { return this._choice.Value as RevokedInfo; } }

        // Declares the CertStatus choice (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private readonly Asn1Choice _choice;

        /// <summary>
        /// The choice tag (0, 1 or 2) becomes StatusType through a cast. The same tag and nesting
        /// mode are used whether the status was decoded or built by a factory.
        /// </summary>
        private CertStatus(IAsn1 asn1, int tagNumber, Asn1NestingMode mode)
        {
            this._choice = new Asn1Choice(asn1, tagNumber, mode);
        }

        /// <summary>
        /// Called from SingleResponse.ResolveObject with the incoming tag number, and returns a
        /// status holding an empty inner value for the decoder to fill. Only 65537 carries content,
        /// a RevokedInfo sequence; 65536 and 65538 hold an Asn1Null. Any other tag gives null.
        /// </summary>
        internal static CertStatus Resolve(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            switch (tagNumber)
            {
                case 65536:
                    return new CertStatus(new Asn1Null(), 0, Asn1NestingMode.Null);
                case 65537:
                    return new CertStatus(new RevokedInfo(), 1, Asn1NestingMode.Sequence);
                case 65538:
                    return new CertStatus(new Asn1Null(), 2, Asn1NestingMode.Null);
                default:
                    return null;
            }
        }

        // Creates a new GOOD type CertStatus.
        public static CertStatus Good()
        {
            // Good and Unknown differ only in the choice tag, 0 versus 2; both hold an Asn1Null.
            return new CertStatus(new Asn1Null(), 0, Asn1NestingMode.Null);
        }

        // Creates a new REVOKED type CertStatus with the given values.
        public static CertStatus Revoked(RevocationReason reason, DateTime revocationTime)
        {
            // The reason and time are stored in RevokedInfo; a zero reason is left out of the
            // encoding by the RevokedInfo constructor.
            return new CertStatus(new RevokedInfo(reason, revocationTime), 1, Asn1NestingMode.Sequence);
        }

        // Creates a new UNKNOWN type CertStatus.
        public static CertStatus Unknown()
        {
            return new CertStatus(new Asn1Null(), 2, Asn1NestingMode.Null);
        }

        /// <summary>
        /// Every IAsn1 callback is forwarded to the wrapped Asn1Choice, so CertStatus adds no
        /// encoding of its own.
        /// </summary>
        void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            this._choice.Accept(mode, isProtected, tagNumber);
        }

        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            return this._choice.ResolveObject(mode, isProtected, tagNumber);
        }

        void IAsn1.ComposeOut()
        {
            this._choice.ComposeOut();
        }

        void IAsn1.OnDecoded(byte[] data, int index, int length)
        {
            this._choice.OnDecoded(data, index, length);
        }

        /// <summary>
        /// Walk is given the choice itself rather than a bundled sequence, so no extra sequence
        /// layer is added around the status.
        /// </summary>
        void IAsn1.Explode(Asn1Tamer target)
        {
            target.Walk(this._choice);
        }
    }

    // Defines the RevokedInfo (https://tools.ietf.org/html/rfc6960#section-4.2.1) class.
    internal class RevokedInfo : IAsn1
    {
        // Gets the RevocationTime field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public DateTime RevocationTime
        {
            get { return this._revocationTime.GetValue(); }
        }

        // Gets the RevocationReason field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        public RevocationReason RevocationReason
        {
            get { return this._revocationReason; }
        }

        // Declares the RevocationTime field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private Asn1Time _revocationTime;

        // Declares the RevocationReason field (https://tools.ietf.org/html/rfc6960#section-4.2.1).
        private RevocationReason _revocationReason;

        // Declares the encoded RevocationReason value.
        private Asn1Enumerated _reasonValue;

        /// <summary>
        /// Used by CertStatus.Resolve while decoding; the time and reason are filled in through
        /// ResolveObject and ComposeOut.
        /// </summary>
        internal RevokedInfo() { }

        // Creates an instance of this class for client use.
        public RevokedInfo(RevocationReason revocationReason, DateTime revocationTime)
        {
            this._revocationTime = new Asn1Time(revocationTime, Asn1NestingMode.GeneralizedTime);
            this._revocationReason = revocationReason;

            // The zero value of RevocationReason is not encoded. On decoding, an absent reason
            // leaves _revocationReason at its default, so zero survives a round trip.
            if (revocationReason != 0)
            {
                this._reasonValue = new Asn1Enumerated((int)revocationReason);
            }
        }

        #region IAsnSerializable interface for serialization

        void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            Asn1Decoder.Accept(Asn1NestingMode.Sequence, mode, isProtected);
        }

        // Resolves the type of object that represents the given Asn1Tag value.
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            // RevocationTime is resolved as 0, and the optional reason as 65536 inside explicit
            // tag 0, the same wrapper Explode writes.
            switch (tagNumber)
            {
                case 0:
                    this._revocationTime = new Asn1Time();
                    return this._revocationTime;
                case 65536:
                    this._reasonValue = new Asn1Enumerated();
                    return new Asn1ExplicitTag(this._reasonValue, 0);
                default:
                    return null;
            }
        }

        // Perform a final validate and cleanup.
        void IAsn1.ComposeOut()
        {
            // The reason is copied out of the decoded enumerated only after decoding ends, because
            // its value is not available while ResolveObject runs.
            if (this._reasonValue != null)
            {
                // An enumerated without a value becomes reason 0. Any integer is cast without a
                // range check, so values outside the enum's named members pass through unchanged.
                this._revocationReason = (RevocationReason)this._reasonValue.Value.GetValueOrDefault(0);
            }
        }

        void IAsn1.OnDecoded(byte[] data, int index, int length) { }

        // Merge all child fields into the BER encoding.
        void IAsn1.Explode(Asn1Tamer target)
        {
            // The time is always written; the reason follows in explicit tag 0 only when
            // _reasonValue exists, that is, for a nonzero reason or one that was decoded.
            target.Bundle(this._reasonValue != null
                ? new IAsn1[] { this._revocationTime, new Asn1ExplicitTag(this._reasonValue, 0) }
                : new IAsn1[] { this._revocationTime });
        }

        #endregion
    }

    // Implements the Extensions (https://tools.ietf.org/html/rfc6960#section-4.4) sequence serialization.
    internal class OcspExtensionCollection : CryptographicCollection<OcspExtension>, IAsn1
    {
        // Creates an instance of this class.
        internal OcspExtensionCollection()
            : base(Asn1NestingMode.Sequence)
        {
        }

        // Creates an instance of this class with the given values.
        internal static OcspExtensionCollection Create(params OcspExtension[] items)
        {
            // A null items array gives an empty collection rather than an exception.
            OcspExtensionCollection collection = new OcspExtensionCollection();

            if (items != null)
            {
                foreach (var item in items)
                {
                    collection.Add(item);
                }
            }

            // Compose is called once, after all items are added, the same as the owning types do
            // in ComposeOut after decoding.
            collection.Compose();

            return collection;
        }

        // Gets the extension (https://tools.ietf.org/html/rfc6960#section-4.4) with the given oid.
        public OcspExtension this[string oid]
        {
            get
            {
                // A null oid throws at once instead of being compared with each entry.
                if (oid == null)
                {
                    throw new ArgumentNullException(nameof(oid));
                }

                // With duplicate OIDs the first match in list order wins; if none matches, the
                // result is null.
                return this.InnerList.FirstOrDefault(item => item.Oid == oid);
            }
        }

        /// <summary>
        /// The tag is ignored: each child becomes a new OcspExtension, appended before being
        /// returned so the decoder fills it in place.
        /// </summary>
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            OcspExtension item = new OcspExtension();
            this.InnerList.Add(item);

            return item;
        }
    }

    // Defines an OCSP extension (https://tools.ietf.org/html/rfc6960#section-4.4) class.
    internal class OcspExtension : CertificateExtension
    {
        // Declares the Nonce extension oid (https://tools.ietf.org/html/rfc6960#section-4.4.1).
        public const string NonceOid = "1.3.6.1.5.5.7.48.1.2";

        // Declares the No Check extension oid (https://tools.ietf.org/html/rfc6960#section-4.2.2.2.1).
        public const string NoCheckOid = "1.3.6.1.5.5.7.48.1.5";

        internal OcspExtension() { }

        /// <summary>
        /// The OID string is turned into an ObjectIdentifier here. The value must already be the
        /// encoded extension content, as CreateNonce shows.
        /// </summary>
        public OcspExtension(string oid, bool critical, byte[] value)
            : base(new Rebex.Security.Cryptography.ObjectIdentifier(oid), critical, value)
        {
        }

        // Creates a Nonce extension holding the given value as an octet string (https://tools.ietf.org/html/rfc6960#section-4.4.1).
        public static OcspExtension CreateNonce(byte[] value)
        {
            // The nonce bytes are wrapped in an octet string and encoded first, so the extension
            // value is that encoding, not the raw bytes. Nonce extensions are always marked
            // non-critical.
            return new OcspExtension(NonceOid, false, new Asn1OctetString(value).GetEncoded());
        }
    }

    // Defines the OcspRequest (https://tools.ietf.org/html/rfc6960#section-4.1.1) class.
    internal class OcspRequest : IAsn1
    {
        // Declares the raw TBSRequest structure (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private Asn1Raw _rawTbsRequest;

        // Declares the TBSRequest structure (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private TbsRequest _tbsRequest;

        // Declares the OptionalSignature field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private OcspSignature _signature;

        // Gets a bool value indicating if this request is signed (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        public bool IsSigned
        {
            // True only when decoding met the 65536 branch; no constructor sets a signature.
            get { return this._signature != null; }
        }

        // Gets the RequestList field (https://tools.ietf.org/html/rfc6960#section-4.1.1) in the TBSRequest structure.
        public RequestCollection Request
        {
            // Reads through _tbsRequest, which is null after the parameterless constructor until
            // decoding completes. Reading this or Extensions earlier throws.
            get { return this._tbsRequest.Request; }
        }

        // Gets the RequestExtensions field (https://tools.ietf.org/html/rfc6960#section-4.1.1) in the TBSRequest structure.
        public OcspExtensionCollection Extensions
        {
            get { return this._tbsRequest.Extensions; }
        }

        // Creates an instance of this class.
        public OcspRequest()
        {
        }

        // Creates an instance of this class.
        public OcspRequest(CertIdentifier certId, params OcspExtension[] extensions)
            : this(new[] { certId }, extensions)
        {
        }

        // Creates an instance of this class.
        public OcspRequest(CertIdentifier[] certIds, params OcspExtension[] extensions)
        {
            // A null or empty array is rejected before TbsRequest loops over it, since a request
            // must name at least one certificate.
            if (certIds == null || certIds.Length == 0)
            {
                throw new ArgumentException("Collection cannot be empty.", nameof(certIds));
            }

            // No requestor name is given, so TbsRequest.Explode leaves that field out.
            this._tbsRequest = new TbsRequest(null, certIds, extensions);
            // The TBSRequest is encoded once, here. Explode writes only this snapshot, so changes
            // made later through Request or Extensions are not part of the encoding.
            this._rawTbsRequest = new Asn1Raw(Asn1Tamer.EncodeExternal(this._tbsRequest));
        }

        #region IAsnSerializable interface for serialization

        void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            Asn1Decoder.Accept(Asn1NestingMode.Sequence, mode, isProtected);
        }

        /// <summary>
        /// The TBSRequest is captured as raw bytes instead of a parsed object, so Explode can write
        /// back exactly the bytes that were read. The optional signature arrives as 65536 inside
        /// explicit tag 0.
        /// </summary>
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            switch (tagNumber)
            {
                case 0:
                    this._rawTbsRequest = new Asn1Raw();
                    return this._rawTbsRequest;
                case 65536:
                    this._signature = new OcspSignature();
                    return new Asn1ExplicitTag(this._signature, 0);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Parsing of the TBSRequest waits until the whole request is read. The raw bytes are then
        /// decoded a second time into a fresh TbsRequest, which runs its own required-field checks.
        /// </summary>
        void IAsn1.ComposeOut()
        {
            if (this._rawTbsRequest == null)
            {
                throw new CryptographicException("TBSRequest not found in OcspRequest.");
            }
            // A new TbsRequest replaces any earlier one, so reading the same object twice leaves
            // only the last parse.
            this._tbsRequest = new TbsRequest();
            Asn1Decoder.Decode(this._tbsRequest, this._rawTbsRequest.Value);
        }

        void IAsn1.OnDecoded(byte[] data, int index, int length)
        {
        }

        /// <summary>
        /// The raw TBSRequest is always first. The signature follows in explicit tag 0 only if one
        /// was decoded.
        /// </summary>
        void IAsn1.Explode(Asn1Tamer target)
        {
            if (this._signature == null)
            {
                target.Bundle(new IAsn1[] { this._rawTbsRequest });
            }
            else
            {
                target.Bundle(new IAsn1[] { this._rawTbsRequest, new Asn1ExplicitTag(this._signature, 0) });
            }
        }

        #endregion

        /// <summary>
        /// Reads the stream to its end into a decoder that drives this request's IAsn1 callbacks.
        /// The request is returned only after the decoder is disposed.
        /// </summary>
        public static OcspRequest Load(Stream stream)
        {
            OcspRequest request = new OcspRequest();

            using (Asn1Decoder decoder = new Asn1Decoder(request))
            {
                // CopyTo reads from the current position to the end, so a stream with extra data
                // after the request passes it to the decoder as well.
                stream.CopyTo(decoder);
            }

            return request;
        }
    }

    // Defines the TBSRequest structure (https://tools.ietf.org/html/rfc6960#section-4.1.1) class.
    internal class TbsRequest : IAsn1
    {
        // Declares the default version value (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private const int DefaultVersion = 0;

        // Declares the version field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private Asn1Integer _version;

        // Declares the RequestorName field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private GeneralName _requestorName;

        // Declares the RequestList field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private RequestCollection _request;
        // Gets the RequestList field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        public RequestCollection Request
        {
            get { return this._request; }
        }

        // Declares the RequestExtensions field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private OcspExtensionCollection _extensions;
        // Gets the RequestExtensions field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        public OcspExtensionCollection Extensions
        {
            get { return this._extensions ?? (this._extensions = OcspExtensionCollection.Create()); }
        }

        /// <summary>
        /// Used when OcspRequest parses its raw bytes; every field stays null until ResolveObject
        /// runs.
        /// </summary>
        internal TbsRequest() { }

        // Creates an instance of this class for client use.
        public TbsRequest(GeneralName requestorName, CertIdentifier[] certIds, params OcspExtension[] extensions)
        {
            // One Request is added per identifier, in array order, and duplicates are kept. A null
            // certIds array would throw in the loop; OcspRequest checks for that before calling.
            this._request = new RequestCollection();

            foreach (CertIdentifier certId in certIds)
            {
                this._request.Add(new Request(certId));
            }

            // A null name is allowed and only means Explode leaves the field out.
            this._requestorName = requestorName;

            if (extensions != null && extensions.Length != 0)
            {
                this._extensions = OcspExtensionCollection.Create(extensions);
            }
        }

        #region IAsnSerializable interface for serialization

        void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            Asn1Decoder.Accept(Asn1NestingMode.Sequence, mode, isProtected);
        }

        // Resolves the type of object that represents the given Asn1Tag value.
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            // Only the RequestList is untagged (0). Version, requestor name and extensions arrive
            // as 65536, 65537 and 65538 inside explicit tags 0, 1 and 2, the same wrappers Explode
            // writes.
            switch (tagNumber)
            {
                case 65536:
                    this._version = new Asn1Integer();
                    return new Asn1ExplicitTag(this._version, 0);
                case 65537:
                    this._requestorName = new GeneralName();
                    return new Asn1ExplicitTag(this._requestorName, 1);
                case 0:
                    this._request = new RequestCollection();
                    return this._request;
                case 65538:
                    this._extensions = new OcspExtensionCollection();
                    return new Asn1ExplicitTag(this._extensions, 2);
                default:
                    return null;
            }
        }

        // Perform a final validate and cleanup.
        void IAsn1.ComposeOut()
        {
            // RequestList is the only required field; a missing version means the default, and
            // name and extensions are optional.
            if (this._request == null)
            {
                throw new CryptographicException("RequestList not found in OcspRequest.");
            }

            if (this._extensions != null)
            {
                this._extensions.Compose();
            }
        }

        void IAsn1.OnDecoded(byte[] data, int index, int length) { }

        // Merge all child fields into the BER encoding.
        void IAsn1.Explode(Asn1Tamer target)
        {
            var fields = new List<IAsn1>();

            // A version equal to DefaultVersion is left out, as is a missing one. A decoded
            // version 0 therefore disappears on re-encoding, and only a nonzero version such as 1
            // is written.
            if (this._version != null && this._version.ToInt32() != DefaultVersion)
            {
                fields.Add(new Asn1ExplicitTag(this._version, 0));
            }

            if (this._requestorName != null)
            {
                fields.Add(new Asn1ExplicitTag(this._requestorName, 1));
            }

            // The request list sits between the optional tagged fields in the fixed order that
            // ResolveObject accepts.
            fields.Add(this._request);

            if (this._extensions != null && this._extensions.Count > 0)
            {
                fields.Add(new Asn1ExplicitTag(this._extensions, 2));
            }

            target.Bundle(fields);
        }

        #endregion
    }

    // Defines the RequestList structure (https://tools.ietf.org/html/rfc6960#section-4.1.1) class.
    internal class RequestCollection : CryptographicCollection<Request>, IAsn1
    {
        // Creates an instance of this class.
        public RequestCollection() : base(Asn1NestingMode.Sequence)
        {
        }

        /// <summary>
        /// The tag is ignored: each child becomes a new Request, appended before being returned so
        /// that list order matches the encoding.
        /// </summary>
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            Request request = new Request();
            this.InnerList.Add(request);

            return request;
        }
    }

    // Defines the Request structure (https://tools.ietf.org/html/rfc6960#section-4.1.1) class.
    internal class Request : IAsn1
    {
        // Gets the ReqCert field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        public CertIdentifier ReqCert
        {
            get { return this._reqCert; }
        }

        // Declares the SingleRequestExtensions field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private OcspExtensionCollection _singleRequestCertExtenstions;

        // Gets the SingleRequestExtensions field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        public OcspExtensionCollection Extensions
        {
            // The first read creates and keeps an empty collection; Explode omits it while it has
            // no items.
            get { return this._singleRequestCertExtenstions ?? (this._singleRequestCertExtenstions = OcspExtensionCollection.Create()); }
        }

        // Declares the ReqCert field (https://tools.ietf.org/html/rfc6960#section-4.1.1).
        private CertIdentifier _reqCert;

        /// <summary>
        /// Used by RequestCollection while decoding; ReqCert is set when tag 0 is resolved.
        /// </summary>
        internal Request() { }

        // Creates an instance of this class.
        public Request(CertIdentifier certId)
        {
            this._reqCert = certId;
        }

        #region IAsnSerializable interface for serialization

        void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            Asn1Decoder.Accept(Asn1NestingMode.Sequence, mode, isProtected);
        }

        // Resolves the type of object that represents the given Asn1Tag value.
        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            switch (tagNumber)
            {
                case 0:
                    this._reqCert = new CertIdentifier();
                    return this._reqCert;
                case 65536:
                    this._singleRequestCertExtenstions = new OcspExtensionCollection();
                    return new Asn1ExplicitTag(this._singleRequestCertExtenstions, 0);
                default:
                    return null;
            }
        }

        // Perform a final validate and cleanup.
        void IAsn1.ComposeOut()
        {
            // Checked after decoding, because a Request without its CertID cannot be answered.
            if (this._reqCert == null)
            {
                throw new CryptographicException("CertID not found in OcspRequest.");
            }

            if (this._singleRequestCertExtenstions != null)
            {
                this._singleRequestCertExtenstions.Compose();
            }
        }

        void IAsn1.OnDecoded(byte[] data, int index, int length) { }

        // Merge all child fields into the BER encoding.
        void IAsn1.Explode(Asn1Tamer target)
        {
            // Null and empty extension collections are both written as just the CertID, so a
            // collection created by the Extensions getter leaves the encoding unchanged.
            if (this._singleRequestCertExtenstions == null || this._singleRequestCertExtenstions.Count == 0)
            {
                target.Bundle(new IAsn1[] { this._reqCert });
            }
            else
            {
                target.Bundle(new IAsn1[] { this._reqCert, new Asn1ExplicitTag(this._singleRequestCertExtenstions, 0) });
            }
        }

        #endregion
    }

    // Defines the Signature structure (https://tools.ietf.org/html/rfc6960#section-4.1.1) class.
    internal class OcspSignature : IAsn1
    {
        /// <summary>
        /// Set when tag 0 is decoded; ComposeOut requires it.
        /// </summary>
        private AlgorithmIdentifier _signatureAlgorithm;

        /// <summary>
        /// Holds the signature value decoded under tag 1; ComposeOut requires it.
        /// </summary>
        private Asn1Octets _signatureBits;

        /// <summary>
        /// Optional certificates decoded under 65536 inside explicit tag 0; written back only when
        /// the collection has items.
        /// </summary>
        private Rebex.Security.Certificates.CertificateCollection _certs;

        /// <summary>
        /// The only constructor, so a signature object exists only through decoding in OcspRequest.
        /// </summary>
        internal OcspSignature() { }

        void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            Asn1Decoder.Accept(Asn1NestingMode.Sequence, mode, isProtected);
        }

        IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            switch (tagNumber)
            {
                case 0:
                    this._signatureAlgorithm = new AlgorithmIdentifier();
                    return this._signatureAlgorithm;
                case 1:
                    this._signatureBits = new Asn1Octets();
                    return this._signatureBits;
                case 65536:
                    this._certs = new Rebex.Security.Certificates.CertificateCollection(false);
                    return new Asn1ExplicitTag(this._certs, 0);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only the algorithm and signature value are checked; a missing certificate list is
        /// allowed.
        /// </summary>
        void IAsn1.ComposeOut()
        {
            if (this._signatureAlgorithm == null)
            {
                throw new CryptographicException("SignatureAlgorithm not found in OcspRequest.");
            }

            if (this._signatureBits == null)
            {
                throw new CryptographicException("Signature not found in OcspRequest.");
            }
        }

        void IAsn1.OnDecoded(byte[] data, int index, int length) { }

        void IAsn1.Explode(Asn1Tamer target)
        {
            // The certificates are left out when absent or empty, so the encoding holds just the
            // algorithm and signature value.
            if (this._certs == null || this._certs.Count == 0)
            {
                target.Bundle(new IAsn1[] { this._signatureAlgorithm, this._signatureBits });
            }
            else
            {
                target.Bundle(new IAsn1[] { this._signatureAlgorithm, this._signatureBits, new Asn1ExplicitTag(this._certs, 0) });
            }
        }
    }

    // Defines the ResponderID (https://tools.ietf.org/html/rfc6960#section-4.2.1) class.
    internal class ResponderId
    {
        // Declares the byName choice.
        private Asn1Name _byName;

        // Declares the byKey choice.
        private Asn1OctetString _byKey;

        /// <summary>
        /// Both choices stay null here, and no member shown sets them afterwards.
        /// </summary>
        internal ResponderId() { }

        // Creates an instance identifying the responder by name.
        public ResponderId(DistinguishedName name)
        {
            // Exactly one of the two choices is set by each public constructor; this one leaves
            // _byKey null.
            this._byName = new Asn1Name(name);
        }

        // Creates an instance identifying the responder by key hash.
        public ResponderId(byte[] keyHash)
        {
            // The key-hash bytes are wrapped as an octet string; _byName stays null.
            this._byKey = new Asn1OctetString(keyHash);
        }

        // Resolves the type of object that represents the given Asn1Tag value.
        public static IAsn1 Resolve(Asn1NestingMode mode, bool isProtected, int tagNumber)
        {
            // Static, so the object returned is new and empty and is not stored in any
            // ResponderId. 65537 gives a name and 65538 an octet string; any other tag gives null.
            switch (tagNumber)
            {
                case 65537:
                    return new Asn1Name();
                case 65538:
                    return new Asn1OctetString();
                default:
                    return null;
            }
        }
    }
}
