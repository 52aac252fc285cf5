/*
 * Models the KeyUpdate message, whose content is a single request value. The constructors check
 * that a given header has the KeyUpdate type and validate the request through ryxku.tdajg. The
 * content length is therefore fixed at 1 byte, and processing hands the message to the connection
 * state's nexji handler.
 */
using Rebex;
using System;

namespace galnovex
{
	/// <summary> Represents the SSL/TLS KeyUpdate message. </summary>
	internal class mzzbc :
		ekxze
    {
		private readonly fvsgx keyUpdateRequest;
		public const string cdmuy =   // == MsgTypeToString(KeyUpdate)
			"KeyUpdate";

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public mzzbc(dqgwr header, fvsgx keyUpdateRequest)
            : base(header)
        {
			if (header != null && header.zatrk/*msgType*/ != zutnx.eymap/*KeyUpdate*/) { throw new ArgumentException("header"); }
			// The header check comes first, so a mismatched header is reported before an invalid
			// request value.
			ryxku.tdajg/*CheckEnum*/(keyUpdateRequest);

			this.keyUpdateRequest = keyUpdateRequest;
        }

        /// <summary> Constructor. </summary>
        public mzzbc(fvsgx keyUpdateRequest)
            : this((dqgwr)null, keyUpdateRequest)
        { }

        // PROPERTIES /////////////////////////////////

        public fvsgx qjtnm/*KeyUpdateRequest*/ { get { oioqv(); return keyUpdateRequest; } }

        // METHODS ////////////////////////////////////
        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return cdmuy;
		}

        public override string ToString()
        {
			oioqv();
			return cwzrh/*Builder*/.yxvri(this, new uphue()).ToString();
		}

        // INTERNAL METHODS ///////////////////////////
        protected override int adymo/*GetContentLength*/()
        {
            // Fixed at 1 byte for the request value, whatever that value is.
            return 1;
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.eymap/*KeyUpdate*/;
		}

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            // Called through ekxze.kaonc after the null and disposed checks.
            return connectionState.nexji/*HandleKeyUpdate*/(this);
        }
    }
}
