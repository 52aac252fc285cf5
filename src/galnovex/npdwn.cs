using System;
using System.Collections.Generic;
using System.Collections;
using Rebex.Net;
using Rebex;

namespace galnovex
{
	/// <summary> Represents the SSL/TLS ServerHello message. </summary>
	internal class npdwn :
		ekxze, vtijz
    {
		// FIELDS /////////////////////////////////////

		public const string dnarw =   // == MsgTypeToString(ServerHello)
			"ServerHello";
		/// <summary>
		/// Name reported when the server random equals the retry marker.
		/// </summary>
		public const string gdkpi =   // == MsgTypeToString(HelloRetryRequest)
			"HelloRetryRequest";
		
		[twiit]private twqcv<byte> random;
		[twiit]private twqcv<byte> sessionIdEcho;

		private readonly byte compressionMethod;
		private readonly ushort cipherSuite;
		private readonly wiwjy version;
		private readonly bool isHelloRetryRequest;
		private readonly bool downgradeMarked;
        private readonly bool hasPreSharedKey;

		private vtijz extensions;


        // CONSTRUCTORS ///////////////////////////////

		/// <summary> Constructor. </summary>
		public npdwn(dqgwr header, wiwjy version, twqcv<byte> random, twqcv<byte> sessionIdEcho, byte compressionMethod, ushort cipherSuite, vtijz extensions)
            : base(header)
		{
			if (extensions == null) { throw new ArgumentNullException("extensions"); }
			if (header != null && header.zatrk/*msgType*/ != zutnx.xqjsn/*ServerHello*/) { throw new ArgumentException("header"); }
			if (random.uvgli/*IsInvalid*/) { throw new ArgumentException("random"); }

			this.version = version;
			this.random = random;
			this.sessionIdEcho = sessionIdEcho;
			this.compressionMethod = compressionMethod;
			this.cipherSuite = cipherSuite;
			this.extensions = extensions;
			// HelloRetryRequest is detected only by comparing the random with the fixed retry
			// value, not by message type.
			this.isHelloRetryRequest = aqjgp.tekev(this.lujtc.ladlc(), azhqy.HrrRandom);
			// Flags are computed once in the constructor from the random and extensions given,
			// since the fields are readonly.
			this.downgradeMarked = nkcaa() || thqoz();
			// Depends on how the extensions judge a pre_shared_key occurrence.
			this.hasPreSharedKey = this.extensions.ValidOccurrence(gnrok.sbkss/*pre_shared_key*/);
        }

        /// <summary> Constructor. </summary>
        public npdwn(wiwjy version, twqcv<byte> random, twqcv<byte> sessionIdEcho, ushort cipherSuite, byte compressionMethod, vtijz extensions)
            : this((dqgwr)null, version, random, sessionIdEcho, compressionMethod, cipherSuite, extensions)
        {}

        // PROPERTIES /////////////////////////////////

        public wiwjy oeund/*Version*/ { get { oioqv(); return version; } }

        public twqcv<byte> lujtc/*Random*/ { get { oioqv(); return random; } }

        /// <summary> Gets the value of legacy_session_id_echo. </summary>
        public twqcv<byte> SessionIDEcho { get { oioqv(); return sessionIdEcho; } }

        public ushort ccnrd/*CipherSuite*/ { get { oioqv(); return cipherSuite; } }

		public byte sbhfs/*CompressionMethod*/ { get { oioqv(); return (compressionMethod); } }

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

		/// <summary>Gets whether the message is HelloRetryRequest.</summary>
		public virtual bool IsHelloRetryRequest { get { oioqv(); return this.isHelloRetryRequest; } }

        /// <summary>
        /// Fixed at construction; later changes to the extensions do not update it.
        /// </summary>
        public bool HasPreSharedKey { get { oioqv(); return this.hasPreSharedKey; } }


        // METHODS ////////////////////////////////////

        /// <summary> Returns true when the random ends with a downgrade marker. </summary>
        public virtual bool DowngradePossible() { oioqv(); return this.downgradeMarked; }

        /// <summary> Returns true when the random ends with the TLS 1.2 downgrade marker. </summary>
        public bool nkcaa() { oioqv(); return this.RandomEndsWith((twqcv<byte>)azhqy.vsqah/*DowngradeTls12Random*/); }

        /// <summary> Returns true when the random ends with the TLS 1.1 downgrade marker. </summary>
        public bool thqoz() { oioqv(); return this.RandomEndsWith((twqcv<byte>)azhqy.kktai/*DowngradeTls11Random*/); }

        /// <summary>
        /// Gives no version for a retry, a downgrade mark or a supported_versions extension;
        /// otherwise the version field.
        /// </summary>
        public override rhmoy<wiwjy> GetRequestedProtocolVersion()
        {
            oioqv();
            // The check here is the extension occurrence test, not a presence lookup.
            if (this.IsHelloRetryRequest || this.DowngradePossible() || ValidOccurrence(gnrok.vnoen/*supported_versions*/))
            {
                return rhmoy<wiwjy>.tlfzp;
            }
            return bwznh.auxjd<wiwjy>(this.oeund/*Version*/);
        }

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			if (!this.IsHelloRetryRequest)
				return dnarw;
			return gdkpi;
		}

        public override string ToString()
        {
			oioqv();
			return cwzrh/*Builder*/.hzyvu/*CreateToString*/(this, new uphue()).ToString();
		}

        // INTERNAL METHODS ///////////////////////////
        
        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            return connectionState.HandleServerHello(this);
        }

        protected override int adymo/*GetContentLength*/()
        {
            // 2 for the version, the random's length, one byte for the session id length, 2 for
            // the cipher suite, 1 for compression and 2 for the extension block length, then the
            // extensions.
            return 2 + this.lujtc/*Random*/.Length + 1 + this.SessionIDEcho.Length + 2 + 1 + 2 + dlpze/*EncodedLength*/();
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.xqjsn/*ServerHello*/;
		}


        // PRIVATE STUFF //////////////////////////////

        private bool RandomEndsWith(twqcv<byte> value)
        {
            // Compares the tail of the random. A 32-byte random with an 8-byte marker starts at
            // offset 24.
            int length = value.Length;
            // A marker longer than the random gives a negative offset.
            int offset = this.lujtc.Length - length;
            return aqjgp.xcdlo(this.lujtc.ladlc(), offset, value.ladlc(), 0, length);
        }

        protected override void pbyhi/*Dispose*/(bool disposing)
        {
            if (disposing)
            {
                vtijz temp = extensions;
                // Only the caller that swaps the field to null disposes the extensions, so they
                // are disposed once.
                if (temp != null && System.Threading.Interlocked.CompareExchange<vtijz>(ref extensions, (vtijz)null, temp) != null)
                    temp.Dispose();
            }
            base.pbyhi/*Dispose*/(disposing);
        }
    }
}
