using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Net;
using Rebex;
using Rebex.Security.Cryptography;

namespace galnovex
{
    /// <summary> Represents the SSL/TLS ClientHello message. </summary>
	internal class jklav :
		ekxze, vtijz
    {
		// FIELDS /////////////////////////////////////

		public const string nnell =       // == MsgTypeToString(ClientHello)
			"ClientHello";

		/// <summary>
		/// Thrown when a truncated-content operation is used on a message that is not synthetic.
		/// </summary>
		private const string NotTruncatedMessage =
			"ClientHello is not truncated message.";
		private const string NoTruncatedVersion =
			"Syntetic ClientHello does not have truncated (-PresharedKey.Binders) version.";

        // header stuff
        [twiit]private twqcv<byte> compressionMethods;
        [twiit]private twqcv<byte> sessionId;
        [twiit]private wiwjy version;
        [twiit]private twqcv<byte> random;
        [twiit]private twqcv<ushort> cipherSuites;
        // extensions stuff
		private twqcv<byte> binderHashContent;
		/// <summary>
		/// Single zero byte offered as the only compression method.
		/// </summary>
		public  static readonly byte[] ifaxc = new byte[] { 0 };    // {0}:NO_COMPRESSION
        /// <summary>
        /// Set only through the setter on synthetic messages; the getter returns it unchanged for
        /// them.
        /// </summary>
        private twqcv<byte> truncatedContent;
		/// <summary>
		/// Holds a value only for a synthetic hello; its presence is what makes the message
		/// synthetic.
		/// </summary>
		private rhmoy<yzajj> originalPreSharedKey;
        private vtijz extensions;


        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public jklav(dqgwr header, wiwjy version, twqcv<byte> random, twqcv<byte> sessionId, twqcv<ushort> cipherSuites, twqcv<byte> compressionMethods, vtijz extensions)
            : this(header, version, random, sessionId, cipherSuites, compressionMethods, extensions, rhmoy<yzajj>.tlfzp)
		{}

        /// <summary> Constructor. </summary>
        public jklav(dqgwr header, wiwjy version, twqcv<byte> random, twqcv<byte> sessionId, twqcv<ushort> cipherSuites, twqcv<byte> compressionMethods, vtijz extensions, rhmoy<yzajj> originalPreSharedKey)
            : base(header)
        {
            // Extensions are required, but the session id and compression methods may be invalid
            // or empty.
            if (extensions == null) { throw new ArgumentNullException("extensions"); }
			// A given header must carry the ClientHello type; a null header is built later from
			// this message.
			if (header != null && header.zatrk/*msgType*/ != zutnx.qdqfo/*ClientHello*/) { throw new ArgumentException("header"); }
			if (random.uvgli/*IsInvalid*/) { throw new ArgumentException("random"); }
			if (cipherSuites.uvgli/*IsInvalid*/) { throw new ArgumentException("cipherSuite"); }

			this.random = random;
			this.version = version;
			this.sessionId = sessionId;
			this.cipherSuites = cipherSuites;
			this.compressionMethods = compressionMethods;
			this.originalPreSharedKey = originalPreSharedKey;
			// Both start out empty: no binder hash yet and no stored truncated form.
			this.binderHashContent = twqcv<byte>.nmkwy;
			this.truncatedContent = twqcv<byte>.nmkwy;
            this.extensions = extensions;
		}

        /// <summary> Constructor. </summary>
        public jklav(wiwjy version, twqcv<byte> random, twqcv<byte> sessionId, twqcv<ushort> cipherSuites, twqcv<byte> compressionMethods, vtijz extensions)
            : this((dqgwr)null, version, random, sessionId, cipherSuites, compressionMethods, extensions, rhmoy<yzajj>.tlfzp)
        {}

        /// <summary> Constructor. </summary>
        public jklav(wiwjy version, twqcv<byte> random, twqcv<byte> sessionId, twqcv<ushort> cipherSuites, twqcv<byte> compressionMethods, vtijz extensions, rhmoy<yzajj> originalPreSharedKey)
			: this((dqgwr)null, version, random, sessionId, cipherSuites, compressionMethods, extensions, originalPreSharedKey)
        {}

        // PROPERTIES /////////////////////////////////

        public wiwjy mzcge/*ProtocolVersion*/ { get { oioqv(); return version; } }

        public twqcv<byte> bdqis/*Random*/ { get { oioqv(); return random; } }

        public twqcv<byte> nityq/*SessionID*/ { get { oioqv(); return sessionId; } }

        public twqcv<ushort> vqkxd/*CipherSuites*/ { get { oioqv(); return cipherSuites; } }

        public twqcv<byte> CompressionMethods { get { oioqv(); return compressionMethods; } }

        /// <summary> Gets the Extensions. </summary>
        public System.Collections.Generic.IEnumerable<qiird> zuafg/*Extensions*/ { get { oioqv(); return extensions.zuafg/*Extensions*/; } }

        /// <summary> Gets the last Extension. </summary>
        public rhmoy<qiird> LastExtension { get { oioqv(); return extensions.LastExtension; } }

        /// <summary> Gets the length of encoded Extensions. </summary>
        public int guakl/*EncodedLength*/ { get { oioqv(); return extensions.guakl/*EncodedLength*/; } }

        /// <summary> Gets the first occurence of Extension with the specified ExtensionType. </summary>
        public rhmoy<qiird> FirstOccurrence(gnrok extensionType) { oioqv(); return extensions.FirstOccurrence(extensionType); }

        /// <summary> Returns encoded length of Extensions. </summary>
        public int dlpze/*EncodedLength*/() { oioqv(); return extensions.dlpze/*EncodedLength*/(); }

        /// <summary> Checks the occurrence of the specified extension type. </summary>
        public bool ValidOccurrence(gnrok extensionType) { oioqv(); return extensions.ValidOccurrence(extensionType); }

        /// <summary> Adds the specified Extension at the end of sequence. </summary>
        public void ncjhb/*Add*/(qiird extension) { oioqv(); extensions.ncjhb/*Add*/(extension); }

        /// <summary> Recreates the extensions. </summary>
        public void ResetExtensionsAndRecreate() { oioqv(); extensions.ResetExtensionsAndRecreate(); }

        /// <summary> Returns true when the binder hash content was set. </summary>
        public bool HasMoreBinders { get { return !this.binderHashContent.uvgli; } }

        /// <summary> Full ClientHello wihtout truncation </summary>
        public override twqcv<byte> llgxb/*Content*/ {
			// Once a binder hash is set, that encoding replaces the raw content.
			get {
				oioqv();
				if (!this.binderHashContent.uvgli)
					return this.binderHashContent;
				return base.llgxb/*Content*/;
			}
        }

        /// <summary> Returns the ClientHello content without the binders of the last PreSharedKey extension. </summary>
		public twqcv<byte> TruncatedContent
        {
            get
            {
				oioqv();
				// Truncation is refused once a binder hash has replaced the content.
				if (HasMoreBinders)
                    throw new InvalidOperationException(NoTruncatedVersion);

                if (IsSynthetic)
                    return this.truncatedContent;
 
                // Only a non-synthetic hello whose last extension is pre_shared_key can be
                // truncated by length.
                if (LastExtIsPSKAndPurePSKMode)
                {
                    rhmoy<qiird> psk = this.extensions.LastExtension;
                    // Cuts the binders off the end. For example, 300 content bytes with 35 binder
                    // bytes give the first 265 bytes.
                    int pskBinderTotalLength = psk.Value().ecnzz<yzajj>().apdso()/*PskBinderTotalLength*/;
                    return this.llgxb.Slice(0, this.llgxb/*Content*/.Length - pskBinderTotalLength);
                }
                else
                {
                    throw new InvalidOperationException(NoTruncatedVersion);
                }
            }

            set
            {
				oioqv();
				// Only synthetic hellos store an explicit truncated form.
				if (!IsSynthetic)
					throw new InvalidOperationException(NotTruncatedMessage);
				this.truncatedContent = value;
            }
        }

        /// <summary> Returns true if the client hello is synthetic. </summary>
		public bool IsSynthetic { get { oioqv(); return this.originalPreSharedKey.HasValue; } }

        /// <summary> In case of IsSyntetic client hello it returns the original preshared key extension. </summary>
        public rhmoy<yzajj> OriginalPreSharedKeyExtension { get { oioqv(); return originalPreSharedKey; } }

        /// <summary> Returns true if the message is not synthetic and its last extension is PSK. </summary>
        public bool LastExtIsPSKAndPurePSKMode { get { oioqv(); return (!IsSynthetic) && (this.extensions.LastExtension.Value().mgmcj/*ExtensionType*/ == gnrok.sbkss/*pre_shared_key*/) ; } }

        /// <summary> Computes the binder hash of the raw message data and stores it as the message content. </summary>
		public virtual jklav SetBinderHash(HashingAlgorithm hashingAlgorithm)
        {
            if (hashingAlgorithm == null) { throw new ArgumentNullException("hashingAlgorithm"); }

            using (ddacc stream = rfrkf.EmptyByteStream.zvdwn())
            {
				// The hash content is a marker byte, the hash length written through the length
				// helper, then the hash itself.
				stream.knwvg/*WriteByte*/(254);
				// Depends on the size lookup returning a value for the algorithm; the call fails
				// if it returns none.
				int hashLength = HashingAlgorithm.eenrp(hashingAlgorithm.Algorithm).Value;
				nabgr.eltkf(stream, (hmjek)hashLength);
				// Hashes the raw data, not the content property, so an earlier binder hash never
				// feeds the new one.
				byte[] hash = hashingAlgorithm.ComputeHash(this.odkjo.ladlc());
				nabgr.zdcua/*WriteBytes*/(stream, (twqcv<byte>)hash);
				this.binderHashContent = stream.vgtka/*ToArray*/();
            }

			return this;
		}

        /// <summary> Adds the full pre-shared key extension to the synthetic client hello. </summary>
		public virtual jklav SetPreSharedKeyAsLast(yzajj fullPresharedKeyExtension)
        {
			oioqv();
			if (!IsSynthetic)
				throw new InvalidOperationException(NotTruncatedMessage);
			// An empty extension is rejected before it is added to the list.
			if (fullPresharedKeyExtension.ffype/*IsEmpty*/)
				throw new ArgumentException("fullPresharedKeyExtension");

			extensions.ncjhb/*Add*/(fullPresharedKeyExtension);
			// Clearing the original key turns the message non-synthetic, so later truncation is
			// computed from length.
			originalPreSharedKey = rhmoy<yzajj>.tlfzp;
			return this;
        }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return nnell;
		}

        public override string ToString()
        {
			oioqv();
			return cwzrh/*Builder*/.xzmek/*CreateToString*/(this, new uphue()).ToString();
		}

        public override rhmoy<wiwjy> GetRequestedProtocolVersion()
        {
            // Without supported_versions, the legacy version field is used, with one legacy value
            // mapped to another.
            rhmoy<qiird> versionExt = this.FirstOccurrence(gnrok.vnoen/*supported_versions*/);
            if (versionExt.NoValue)
            {
                return (rhmoy<wiwjy>)(this.version == wiwjy.vdfqy ? wiwjy.sdien : this.version);
            }
            prpsh versions = versionExt.Value().ecnzz<prpsh>();
            // Gives no version when the extension's flag is false.
            if (!versions.fdkwh)
            {
                return rhmoy<wiwjy>.tlfzp;
            }
            // Takes the first listed version only when the list lacks that same legacy value;
            // otherwise gives no version.
            if (!versions.ProtocolVersions.Any(v => v == wiwjy.vdfqy))
            {
                return (rhmoy<wiwjy>)versions.ProtocolVersions[0];
            }
            return rhmoy<wiwjy>.tlfzp;
        }

        /// <summary>
        /// Adds or resizes a cookie extension so the whole message, header included, reaches
        /// dataLength bytes.
        /// </summary>
        public jklav AddCookieExt(int dataLength)
        {
            // No change when the target fits within the header alone, or when the message is
            // already at least that long.
            if (dataLength <= dqgwr.HandshakeHeaderSize)
                return this;
            int sizeExcludeCookie = dqgwr.HandshakeHeaderSize + this.adymo/*GetContentLength*/();
            if (sizeExcludeCookie >= dataLength)
                return this;
            // For example, 512 target bytes with a 4-byte header and 400 content bytes give a
            // 108-byte cookie body.
            int cookieBodySize = dataLength - sizeExcludeCookie;
            rhmoy<qiird> cookie = this.FirstOccurrence(gnrok.lrthe/*cookie*/);
            if (cookie.HasValue)
            {
                // An existing cookie is resized in place and the extension list rebuilt; this same
                // instance is returned.
                cookie.Value().ecnzz<noivd>().zcysj((ushort)cookieBodySize);
                this.ResetExtensionsAndRecreate();
                return this;
            }
            zyngk builder = zyngk.hmyer();
            noivd cookieExt = new noivd((ushort)cookieBodySize, zutnx.qdqfo/*ClientHello*/);
            // A last pre_shared_key extension must stay last, so the cookie is placed just before
            // it.
            bool lastIsPSK = this.LastExtension.HasValue && this.LastExtension.Value().mgmcj/*ExtensionType*/ == gnrok.sbkss/*pre_shared_key*/;
            bool added = false;
            foreach (qiird ext in this.zuafg/*Extensions*/)
            {
                if (lastIsPSK && ext.mgmcj/*ExtensionType*/ == gnrok.sbkss/*pre_shared_key*/)
                {
                    builder.qeukc/*Add*/(cookieExt); added = true;
                }
                builder.qeukc/*Add*/(ext);
            }
            // With no pre_shared_key last, the cookie goes at the end.
            if (false == added)
                builder.qeukc/*Add*/(cookieExt);
            // Returns a new hello that keeps the old header and no original key, so the copy is
            // never synthetic.
            return new jklav(this.onaag/*Header*/, this.mzcge/*LegacyVersion*/, this.bdqis/*Random*/, this.nityq/*SessionID*/, this.vqkxd/*CipherSuites*/, this.CompressionMethods, (vtijz)builder);
        }

        // INTERNAL METHODS ///////////////////////////

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            return connectionState.HandleClientHello(this);
        }

        /// <summary>
        /// Fixed fields: 2 for the version, 32 for the random, and one length byte for the session
        /// id, two for the cipher suites and one for the compression methods. Each cipher suite
        /// takes 2 bytes. The extension block adds its own encoded length.
        /// </summary>
        protected override int adymo/*GetContentLength*/()
        {
            return 2 + 32 + 1 + this.nityq/*SessionID*/.Length + 2 + this.vqkxd/*CipherSuites*/.Length * 2 + 1 + this.CompressionMethods.Length + 2 + dlpze/*EncodedLength*/();
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.qdqfo/*ClientHello*/;
		}

        protected override void pbyhi/*Dispose*/(bool disposing)
        {
            if (disposing)
            {
                vtijz temp = this.extensions;
                // The swap means only the caller that nulls the field disposes the extensions, so
                // repeat or racing calls dispose them once.
                if (temp != null && System.Threading.Interlocked.CompareExchange<vtijz>(ref this.extensions, (vtijz)null, temp) != null)
                    temp.Dispose();
            }
            base.pbyhi/*Dispose*/(disposing);
        }
    }
}
